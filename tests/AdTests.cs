/*
 * Drives the game through clicks and key presses to check the advertising and analytics hooks:
 * when the banner is on screen, when the full-screen ad provider is asked to load or show, and
 * which analytics strings are recorded. The helpers share one pattern. StartWithPrefs writes one
 * pref between two starts so that the second start reads it. AssertNextDate reads the stored
 * next-ad ticks, while ExitGame and StartDay wrap the clicks for leaving a game and beginning a
 * day. Each test ends by asserting that no exceptions were collected.
 */
using System;
using UnityEngine;
using Xunit;
using static Harness;

public class AdTests
{
    // The banner is created hidden and shows only while the city, new-game or pause panel is open.
    [Fact]
    public void BannerShowsWhileCityNewGameOrPausePanelIsOpen()
    {
        Start();
        // Reads the static banner field on CommonUI, so every assert below watches the same banner
        // object across all panels.
        GoogleMobileAdBanner banner = GetStatic<GoogleMobileAdBanner>(typeof(CommonUI), "banner");
        Assert.False(banner.ShowOnLoad);
        Assert.False(banner.IsOnScreen);

        // Entering the city panel shows the banner, and Escape from it hides the banner again.
        Click("Main/UserInterface/EnterGamePanel/PlayBtn");
        Assert.True(banner.IsOnScreen);
        Key(KeyCode.Escape);
        Assert.False(banner.IsOnScreen);

        Click("Main/UserInterface/EnterGamePanel/PlayBtn");
        Click("Main/UserInterface/CitySelectPanel/PlayBtn");
        Assert.True(Shown("Main/Game/NewGamePanel"));
        Assert.True(banner.IsOnScreen);
        // Once the day runs the banner is hidden; the pause panel brings it back until Play
        // resumes the day.
        StartDay();
        Assert.False(banner.IsOnScreen);

        Click("Main/Game/TopMenu/PauseBtn");
        Assert.True(banner.IsOnScreen);
        Click("Main/Game/PausePanel/ButtonContainer/PlayBtn");
        Assert.False(banner.IsOnScreen);
        Assert.Empty(Exceptions);
    }

    // Full-screen ads load outside the tutorial, in the menu, 10 minutes after the first start and
    // an hour after each one shown; a failed load starts another.
    [Fact]
    public void FullScreenAdLoadsAndShowsOnlyWhenTheStoredDateAllows()
    {
        Start();
        // The first start stores a next-ad time ten minutes ahead, so the restart below, still
        // inside that window, asks for no load.
        AssertNextDate(TimeSpan.FromMinutes(10));
        PlayerPrefs.Save();
        Start(keepPrefs: true);
        Assert.Equal(0, TappxManagerUnity.instance.loads);
        // A stored time one minute in the past permits a load, yet with the tutorial not done
        // (false) the count stays at zero.
        string past = DateTime.UtcNow.AddMinutes(-1).Ticks.ToString();
        StartWithPrefs(false, "lastTappxDateTicks", past);
        Assert.True(TutorialManager.isActive);
        Assert.Equal(0, TappxManagerUnity.instance.loads);

        // With the tutorial done, the same past time gives one load, and a failed answer requests
        // another at once, making two.
        StartWithPrefs(true, "lastTappxDateTicks", past);
        TappxManagerUnity tappx = TappxManagerUnity.instance;
        Assert.Equal(1, tappx.loads);
        tappx.AnswerLoad(false);
        Assert.Equal(2, tappx.loads);
        // Inside the game a failed answer requests nothing, so loads stay at 2; the exit to the
        // menu then makes the third request.
        Click("Main/UserInterface/EnterGamePanel/PlayBtn");
        Click("Main/UserInterface/CitySelectPanel/PlayBtn");
        tappx.AnswerLoad(false);
        Assert.Equal(2, tappx.loads);

        ExitGame();
        Assert.Equal(3, tappx.loads);
        // A successful load is not shown at once. The next exit from a game shows it without a new
        // load and moves the stored time one hour ahead.
        tappx.AnswerLoad(true);
        Assert.Equal(0, tappx.shows);
        Click("Main/UserInterface/CitySelectPanel/PlayBtn");
        ExitGame();
        Assert.Equal(3, tappx.loads);
        Assert.Equal(1, tappx.shows);
        AssertNextDate(TimeSpan.FromHours(1));
        Assert.Empty(Exceptions);
    }

    // The start view, shop, city purchase and the day's start and end reach analytics with their
    // values.
    [Fact]
    public void AnalyticsGetsTheGamesEvents()
    {
        StartWithPrefs(true, "cash", "600");
        // Before any click only the start view has been recorded.
        Assert.Equal(new[] { "view App Start" }, Analytics);

        Click("Main/UserInterface/EnterGamePanel/PlayBtn");
        Click("Main/UserInterface/CitySelectPanel/ShopBtn");
        Click("Main/CommonUI/ShopPanel/BuyBtn");
        Click("Main/CommonUI/ShopPanel/TopPanel/BackBtn");
        // Stepping the city selector up and buying its licence, confirmed by the alert's Ok, is
        // what yields City/Buy/id/2.
        Click("Main/UserInterface/CitySelectPanel/CitySelector/Stepper/UpBtn");
        Click("Main/UserInterface/CitySelectPanel/LicenseBtn");
        Click("Main/CommonUI/Alert2Button/OkBtn");
        Click("Main/UserInterface/CitySelectPanel/PlayBtn");
        StartDay();
        // Runs past the day's length in 1-second steps so that Day/Complete is logged.
        EngineHost.Run(GameUI.dayDuration + 10, 1f);

        // The label carries the currency sign; without it the label holds the number the
        // Day/Complete event ends with.
        string profit = Text("Main/Game/StatsPanel/ProfitValueLabel/Value").Replace(Locale.currency_sign, "");
        Assert.Equal(new[] { "view App Start", "event Shop/Open/cash/600", "event Shop/Buy/Item/RING_STOVE/Stove",
            "event City/Buy/id/2", "event Day/Start/pans/2", "event Day/Complete/profit/" + profit }, Analytics);
        Assert.Empty(Exceptions);
    }

    /// <summary>
    /// A first start gives fresh prefs with the given tutorial state. The value is then stored and
    /// saved, and a start keeping prefs makes the game read it at startup.
    /// </summary>
    private static void StartWithPrefs(bool tutorialDone, string key, string value)
    {
        Start(tutorialDone);
        PlayerPrefs.SetString(key, value);
        PlayerPrefs.Save();
        Start(keepPrefs: true);
    }

    private static void AssertNextDate(TimeSpan after)
    {
        // The pref holds UTC ticks. The five-second window below the expected time allows for the
        // time the test ran after the value was written; for 10 minutes, that is between 9:55 and
        // 10:00 from now.
        long next = long.Parse(PlayerPrefs.GetString("lastTappxDateTicks"));
        Assert.InRange(next, DateTime.UtcNow.Add(after).AddSeconds(-5).Ticks, DateTime.UtcNow.Add(after).Ticks);
    }

    private static void ExitGame()
    {
        // Leaving from the new-game panel needs the confirmation alert's Ok.
        Click("Main/Game/NewGamePanel/MenuBtn");
        Click("Main/CommonUI/Alert2Button/OkBtn");
    }

    private static void StartDay()
    {
        Click("Main/Game/NewGamePanel/StartBtn");
        // Event warnings can stand before the day; each is closed in turn, and only then are 2.5
        // seconds run.
        while (Shown("Main/Game/DayEvent/WarningPopup"))
        {
            Click("Main/Game/DayEvent/WarningPopup/CloseButton");
        }
        Run(2.5f);
    }
}
