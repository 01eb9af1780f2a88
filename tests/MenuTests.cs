/*
 * Drives the start menu, city panel, pause panel and shop through Harness clicks, keys and label
 * reads, checking mute flags, language switching, the quit alert, city prices and licences,
 * purchases and the shop's new mark. Each test begins with Start, which without keepPrefs builds
 * the scene on a new prefs file; StartWith saves prefs in a first run and then restarts on the
 * same file, as the game would find them after an earlier run. The path constants build the scene
 * paths that Click, Text and Shown look up, and most tests end by checking that no exception was
 * logged.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Harness;

public class MenuTests
{
    private const string Menu = "Main/UserInterface/EnterGamePanel";
    private const string City = "Main/UserInterface/CitySelectPanel";
    private const string Stepper = City + "/CitySelector/Stepper/";
    private const string Lock = City + "/CitySelector/LockScreen";
    private const string Cost = City + "/LabelContainer/CostValueLabel/Value";
    private const string Profit = City + "/LabelContainer/DoughValueLabel/Value";
    private const string Alert = "Main/CommonUI/Alert2Button";
    private const string Pause = "Main/Game/PausePanel/ButtonContainer/";
    private const string Shop = "Main/CommonUI/ShopPanel";
    private const string Info = Shop + "/ProductInfo/";
    private const string Items = Info + "Upgrades/ItemsGrid/Item_";
    private const string Category = Shop + "/CategoryToggles/Category_";

    // Starts on prefs saved by an earlier run: key, value, key, value...
    private static void StartWith(params string[] prefs)
    {
        // The first Start creates the new prefs file and, with the tutorial done, stores
        // activeTutorial as False; the restart with keepPrefs skips that write, so it needs the
        // saved value.
        Start();
        for (int i = 0; i < prefs.Length; i += 2)
        {
            // The prefs come in key and value pairs; an odd count throws on prefs[i + 1].
            PlayerPrefs.SetString(prefs[i], prefs[i + 1]);
        }
        // Saved before the restart, which keeps the same prefs path and reads this file back.
        PlayerPrefs.Save();
        Start(keepPrefs: true);
    }

    // Music muted, sound effects muted.
    private static bool[] Mutes()
    {
        // The looping sources are taken as music and must all be muted to count; Single throws
        // unless there is exactly one non-looping source, the sound effects.
        AudioSource[] sources = Find("Main").GetComponents<AudioSource>();
        return new[] { sources.Where(s => s.loop).All(s => s.mute), sources.Single(s => !s.loop).mute };
    }

    // The city panel on the city with a licence price of 500.
    private static void ToSecondCity(int cash)
    {
        Start();
        // Cash is set before Play so the city panel shows it and sets the licence button from it.
        ClientDataVo.userData.cash = cash;
        Click(Menu + "/PlayBtn");
        Click(Stepper + "UpBtn");
    }

    private static bool Enabled(string button)
    {
        // Reads the Button on the "Button" child, the same object that Click clicks.
        return Get<Button>(button + "/Button").enabled;
    }

    [Fact]
    public void SoundTogglesMuteThePlayersAndANewStartReadsThemBack()
    {
        Start();
        Click(Menu + "/MusicToggle");
        Assert.Equal(new[] { true, false }, Mutes());
        Click(Menu + "/SfxToggle");
        Assert.Equal(new[] { true, true }, Mutes());
        Assert.Equal("True", PlayerPrefs.GetString("musicMute"));
        Assert.Equal("True", PlayerPrefs.GetString("sfxMute"));

        // A restart on the kept prefs must read both True flags back into the players and the
        // toggles.
        Start(keepPrefs: true);
        Assert.Equal(new[] { true, true }, Mutes());
        // A toggle is on while its sound plays, so both are off here.
        Assert.False(Get<Toggle>(Menu + "/MusicToggle").isOn);
        Assert.False(Get<Toggle>(Menu + "/SfxToggle").isOn);
        Click(Menu + "/MusicToggle");
        Assert.Equal(new[] { false, true }, Mutes());
        Assert.Equal("False", PlayerPrefs.GetString("musicMute"));
        Assert.Empty(Exceptions);
    }

    // The pause panel shows the mute state set on the menu and drives the same players.
    [Fact]
    public void PausePanelTogglesFollowAndSetTheMuteState()
    {
        Start();
        Click(Menu + "/SfxToggle");
        Click(Menu + "/PlayBtn");
        Click(City + "/PlayBtn");
        Key(KeyCode.Escape);
        // The pause toggles show the menu's state: music still on, sound effects muted by the
        // click on the menu.
        Assert.True(Get<Toggle>(Pause + "MusicToggle").isOn);
        Assert.False(Get<Toggle>(Pause + "SfxToggle").isOn);

        // Each click flips one player: music becomes muted and sound effects come back, giving
        // true then false.
        Click(Pause + "MusicToggle");
        Click(Pause + "SfxToggle");
        Assert.Equal(new[] { true, false }, Mutes());
        Assert.Equal("True", PlayerPrefs.GetString("musicMute"));
        Assert.Equal("False", PlayerPrefs.GetString("sfxMute"));
    }

    // A stored mute flag that is not a bool is dropped, and the sound stays on.
    [Fact]
    public void UnreadableMuteFlagLeavesTheSoundOn()
    {
        // "yes" is not a bool, so the sound stays on and the flag is stored again as False.
        StartWith("musicMute", "yes");
        Assert.Equal(new[] { false, false }, Mutes());
        Assert.True(Get<Toggle>(Menu + "/MusicToggle").isOn);
        Assert.Equal("False", PlayerPrefs.GetString("musicMute"));
    }

    [Fact]
    public void LanguageToggleSwitchesRegisteredTextsAndTheBackground()
    {
        Start();
        // Bg_0 is shown for English and Bg_1 for Russian, as the checks that follow expect.
        Assert.True(Shown(Menu + "/Background/Bg_0"));
        Click(Menu + "/LanguageToggle");
        Assert.Equal(Language.RUSSIAN, Locale.currentLang);
        Assert.False(Shown(Menu + "/Background/Bg_0"));
        Assert.True(Shown(Menu + "/Background/Bg_1"));
        Assert.Equal("Цена теста", Text(City + "/LabelContainer/CostValueLabel/Label"));
        Assert.Equal("Нет лицензии", Text(Lock + "/LicenseLabel/Label"));
        Assert.Equal("Купить", Text(Shop + "/BuyBtn/Button/Label"));
        Assert.Equal("Пауза", Text("Main/Game/PausePanel/PanelLabel/Label"));

        Click(Menu + "/LanguageToggle");
        Assert.Equal(Language.ENGLISH, Locale.currentLang);
        Assert.True(Shown(Menu + "/Background/Bg_0"));
        Assert.Equal("Dough price", Text(City + "/LabelContainer/CostValueLabel/Label"));
        Assert.Equal("Buy", Text(Shop + "/BuyBtn/Button/Label"));
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void EscapeOnTheStartMenuAsksBeforeQuitting()
    {
        Start();
        // Escape on the start menu opens the two-button alert; Cancel closes it without a quit
        // request and leaves the menu shown.
        Key(KeyCode.Escape);
        Assert.True(Shown(Alert));
        Assert.Equal("Quit the game?", Text(Alert + "/TextLabel/Label"));
        Assert.Equal("Yes", Text(Alert + "/OkBtn/Button/Label"));
        Assert.Equal("No", Text(Alert + "/CancelBtn/Button/Label"));
        Click(Alert + "/CancelBtn");
        Assert.False(Shown(Alert));
        Assert.False(EngineHost.quitRequested);
        Assert.True(Shown(Menu));

        // A second Escape opens the alert again, and Yes sets quitRequested.
        Key(KeyCode.Escape);
        Click(Alert + "/OkBtn");
        Assert.True(EngineHost.quitRequested);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void CityPanelWalksTheCitiesWithTheirPricesLockAndPlay()
    {
        Start();
        Click(Menu + "/PlayBtn");
        Assert.False(Shown(Menu));
        Assert.Equal("city_1_name", Text(Stepper + "Label/Label"));
        // City 1 sells dough at 5 and shows a profit of 8; city 2 shows 20 and 32.
        Assert.Equal("5$", Text(Cost));
        Assert.Equal("8$", Text(Profit));
        Assert.False(Shown(Lock));
        Assert.True(Enabled(City + "/PlayBtn"));
        // Down is off on the first city and Up on the last.
        Assert.False(Enabled(Stepper + "DownBtn"));

        Click(Stepper + "UpBtn");
        Assert.Equal("city_2_name", Text(Stepper + "Label/Label"));
        Assert.Equal("20$", Text(Cost));
        Assert.Equal("32$", Text(Profit));
        Assert.True(Shown(Lock));
        Assert.Equal("500$", Text(Lock + "/PriceLabel/Label"));
        Assert.False(Enabled(City + "/PlayBtn"));

        // The third stepper entry shows "-" for both prices, no lock screen and Play off, and the
        // shop button carries its lock icon.
        Click(Stepper + "UpBtn");
        Assert.Equal("-", Text(Cost));
        Assert.Equal("-", Text(Profit));
        Assert.False(Shown(Lock));
        Assert.False(Enabled(City + "/PlayBtn"));
        Assert.True(Shown(City + "/ShopBtn/Button/LockIcon"));
        Assert.False(Enabled(Stepper + "UpBtn"));

        Click(City + "/TopPanel/BackBtn");
        Assert.True(Shown(Menu));
        Assert.False(Shown(City));
        Click(Menu + "/PlayBtn");
        // Escape on the city panel goes back to the menu, as the Back button does.
        Key(KeyCode.Escape);
        Assert.True(Shown(Menu));
        Assert.False(Shown(City));

        Click(Menu + "/PlayBtn");
        // Two Downs from the third entry come back to city 1, whose Play is on.
        Click(Stepper + "DownBtn");
        Click(Stepper + "DownBtn");
        Click(City + "/PlayBtn");
        Assert.True(Shown("Main/Game"));
        Assert.False(Shown("Main/UserInterface"));
        Assert.Empty(Exceptions);
    }

    // The dough cost counts the city's own pans and the ring stoves owned in that city only.
    [Fact]
    public void DoughCostCountsTheStovesOwnedInTheShownCity()
    {
        // With stoves 2 and 6 owned the dough cost rises from 5 to 10 in city 1 and from 20 to 30
        // in city 2.
        StartWith("ringStoveItems", "2,6");
        Click(Menu + "/PlayBtn");
        Assert.Equal("10$", Text(Cost));
        Click(Stepper + "UpBtn");
        Assert.Equal("30$", Text(Cost));
    }

    [Fact]
    public void BuyingALicenceTakesThePriceAndUnlocksTheCityForGood()
    {
        // 500 is exactly the licence price, so Yes leaves 0.
        ToSecondCity(500);
        // The shop button stays hidden while the shown city is locked.
        Assert.False(Shown(City + "/ShopBtn"));
        Click(City + "/LicenseBtn");
        Assert.Equal("Buy a license for city_2_name?", Text(Alert + "/TitleLabel/Label"));
        Assert.Equal("The license costs 500$.", Text(Alert + "/TextLabel/Label"));
        Click(Alert + "/OkBtn");
        Assert.Equal(0, ClientDataVo.userData.cash);
        Assert.Equal("0$", Text(City + "/TopPanel/CashLabel/Label"));
        Assert.False(Shown(Lock));
        Assert.False(Shown(City + "/LicenseBtn"));
        Assert.True(Shown(City + "/ShopBtn"));
        Assert.True(Enabled(City + "/PlayBtn"));

        // After a restart on the kept prefs the licence and the 0 cash are still there.
        Start(keepPrefs: true);
        Click(Menu + "/PlayBtn");
        Click(Stepper + "UpBtn");
        Assert.Equal(0, ClientDataVo.userData.cash);
        Assert.False(Shown(Lock));
        Assert.True(Enabled(City + "/PlayBtn"));
        Assert.Empty(Exceptions);
    }

    // No licence without the cash, on No, or when the cash is gone by the time of Yes.
    [Fact]
    public void LicenceNeedsTheCashAndTheYes()
    {
        // 499 is one below the price, so the licence button is off.
        ToSecondCity(499);
        Assert.False(Enabled(City + "/LicenseBtn"));

        ClientDataVo.userData.cash = 500;
        // Stepping away and back redraws city 2, so the licence button reads the new cash of 500.
        Click(Stepper + "DownBtn");
        Click(Stepper + "UpBtn");
        Click(City + "/LicenseBtn");
        Click(Alert + "/CancelBtn");
        Assert.Equal(500, ClientDataVo.userData.cash);
        Assert.True(Shown(Lock));

        Click(City + "/LicenseBtn");
        // The cash drops below the price between opening the alert and Yes; Yes then takes nothing
        // and leaves the city locked.
        ClientDataVo.userData.cash = 499;
        Click(Alert + "/OkBtn");
        Assert.Equal(499, ClientDataVo.userData.cash);
        Assert.True(Shown(Lock));
        Assert.True(Shown(City + "/LicenseBtn"));
        Assert.False(Enabled(City + "/PlayBtn"));
        Assert.False(ClientDataVo.userData.HasLicense(ClientDataVo.gameData.cityList[1]));
    }

    [Fact]
    public void ShopOffersTheStovesFirstThenSellsTheChosenCategory()
    {
        Start();
        // 300 pays for the stoves at 50 and 150 and a burner at 40: 300 - 50 - 150 - 40 = 60.
        ClientDataVo.userData.cash = 300;
        Click(Menu + "/PlayBtn");
        Click(City + "/ShopBtn");
        Assert.True(Shown(Shop));
        Assert.Equal("Stove", Text(Info + "NameLabel/Label"));
        Assert.Equal("50 $", Text(Info + "PriceLabel/Label"));
        // Only the stove types up to the next one are shown, with Type_2 marked current; Type_4
        // stays hidden.
        Assert.True(Shown(Info + "RingStoves/PanTypeGrid/Type_2/current"));
        Assert.False(Shown(Info + "RingStoves/PanTypeGrid/Type_4"));
        // Other categories cannot be chosen while a stove is still on offer.
        Assert.False(Get<Toggle>(Category + "2").enabled);

        Click(Shop + "/BuyBtn");
        Assert.Equal("150 $", Text(Info + "PriceLabel/Label"));
        Click(Shop + "/BuyBtn");
        Assert.Equal(100, ClientDataVo.userData.cash);
        Assert.Equal("100$", Text(Shop + "/TopPanel/CashLabel/Label"));
        // Bought stove types are stored after the owned type 2, so the list becomes "2,3".
        Assert.Equal("2,3", PlayerPrefs.GetString("ringStoveItems"));
        // With the stove types used up, the ring stoves block hides and the first pan is offered.
        Assert.False(Shown(Info + "RingStoves"));
        Assert.Equal("pan_1_city_1_name", Text(Info + "NameLabel/Label"));

        Click(Category + "2");
        Assert.False(Get<Toggle>(Category + "1").isOn);
        Assert.Equal("burner_1_city_1_name", Text(Info + "NameLabel/Label"));
        // Burner 1 shows +20%, and after the buy the same stat's slider shows 0.2.
        Assert.Equal("+20%", Text(Info + "Upgrades/StatsGrid/Stat_2/ValueLabel/Label"));
        Click(Shop + "/BuyBtn");
        Assert.Equal(60, ClientDataVo.userData.cash);
        Assert.Equal("1", PlayerPrefs.GetString("burnerItems"));
        // The bought burner is marked Bought and the next one becomes the selected item.
        Assert.True(Shown(Items + "1/Bought"));
        Assert.True(Get<Toggle>(Items + "2").isOn);
        Assert.Equal("burner_2_city_1_name", Text(Info + "NameLabel/Label"));
        Assert.Equal(0.2f, Get<Slider>(Info + "Upgrades/StatsGrid/Stat_2/Slider").value, 3);
        // With 60 left, Buy is off for burner 2.
        Assert.False(Enabled(Shop + "/BuyBtn"));

        Click(Shop + "/TopPanel/BackBtn");
        Assert.False(Shown(Shop));
        Assert.Equal("60$", Text(City + "/TopPanel/CashLabel/Label"));
        Assert.Empty(Exceptions);
    }

    // An owned upgrade can be looked at but not bought again; Escape closes the shop.
    [Fact]
    public void OwnedUpgradeIsShownWithBuyOff()
    {
        // Pan 1 is owned, so the shop opens on pan 2.
        StartWith("ringStoveItems", "2,3", "panItems", "1", "cash", "500");
        Click(Menu + "/PlayBtn");
        Click(City + "/ShopBtn");
        Assert.Equal("pan_2_city_1_name", Text(Info + "NameLabel/Label"));
        Assert.True(Enabled(Shop + "/BuyBtn"));
        // Choosing the owned pan shows it with Buy off and clears pan 2's toggle; choosing pan 2
        // turns Buy back on.
        Click(Items + "1");
        Assert.Equal("pan_1_city_1_name", Text(Info + "NameLabel/Label"));
        Assert.False(Get<Toggle>(Items + "2").isOn);
        Assert.False(Enabled(Shop + "/BuyBtn"));
        Click(Items + "2");
        Assert.True(Enabled(Shop + "/BuyBtn"));

        // Escape closes the shop.
        Key(KeyCode.Escape);
        Assert.False(Shown(Shop));
    }

    // The new mark looks at the next stove, then at the next item of the first unfinished category.
    [Theory]
    [InlineData("", "", "50", true)]
    [InlineData("", "", "29", false)]
    [InlineData("2,3", "1", "79", false)]
    [InlineData("2,3", "1,2", "40", true)]
    public void ShopMarkShowsWhenTheNextItemIsAffordable(string stoves, string pans, string cash, bool mark)
    {
        // With nothing owned the next stove costs 50, so 50 shows the mark and 29 does not; with
        // stoves 2,3 and pan 1 owned, 79 shows no mark, while with pans 1 and 2 owned, 40 does.
        StartWith("ringStoveItems", stoves, "panItems", pans, "cash", cash);
        Click(Menu + "/PlayBtn");
        Assert.Equal(mark, Shown(City + "/ShopBtn/Button/NewIcon"));
    }
}
