/*
 * Plays a day from the menus and checks the kitchen's mechanics. These cover the new-game panel
 * and event popup, the stored five-slot event cycle, and filling, frying, tossing, serving and
 * trashing a pancake. They also cover the overheat indicator, the dough recipe, and the power cut
 * with its switch panel. StartWith stores a quiet cycle and then the given key and value pairs,
 * and restarts so they load; Day adds the shared StartDay. Mix drops ingredients on the dish, and
 * CutThePower runs a seeded power day until the shadow falls while a cake fries. Sounds lists
 * one-shot clip names from Main's audio sources.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Harness;

public class DayTests
{
    private const string Pan = "Main/Game/Kitchen_1(Clone)/PanManager/Pan_1";
    private const string Cake = Pan + "/PanCake";
    private const string Popup = "Main/Game/DayEvent/WarningPopup";
    private const string Timer = "Main/Game/Kitchen_1(Clone)/Timer";
    private const string DoughPanel = "Main/Game/Dough/DoughPanel";
    private const string Switches = "Main/Game/SwitchPanel/SwitchContainer/Switch_";

    [Fact]
    public void PlayOpensTheNewGamePanelAndStartShowsTheEventThenTheDayThenRunsTheTimer()
    {
        // A 3 in slot 1 of the cycle is what the first day's popup reports as the fire inspector.
        StartWith("dayEventList", "null,3,null,null,null");
        Click("Main/UserInterface/EnterGamePanel/PlayBtn");
        Click("Main/UserInterface/CitySelectPanel/PlayBtn");

        Assert.False(Shown("Main/UserInterface"));
        Assert.True(Shown("Main/Game/NewGamePanel"));
        Assert.False(Shown("Main/Game/SwitchPanel"));
        Assert.False(Shown("Main/Game/NewGamePanel/QuestInfo/Inactive"));
        Assert.Equal(ClientDataVo.gameData.cityList[0].questList[0].name, Text("Main/Game/NewGamePanel/QuestInfo/Active/NameLabel/Label"));
        // With no stored cash the panel shows 100.
        Assert.Equal("100$", Text("Main/Game/NewGamePanel/TopPanel/CashLabel/Label"));

        Click("Main/Game/NewGamePanel/StartBtn");
        // The day count rises when Start is clicked, before the popup is closed.
        Assert.Equal(1, ClientDataVo.userData.totalDays);
        Assert.False(Shown("Main/Game/NewGamePanel"));
        Assert.Equal("Fire inspector", Text(Popup + "/Labels/TypeLabel/Label"));
        Assert.False(Shown("Main/Game/DayPopup"));

        // The event popup comes first; closing it brings the Day popup.
        Click(Popup + "/CloseButton");
        Assert.False(Shown(Popup));
        Assert.True(Shown("Main/Game/DayPopup"));
        Assert.Equal("Day 1", Text("Main/Game/DayPopup/DayLabel/Label"));
        // After 1.9 seconds the Day popup still stands and the clock reads 00:00. After 2.2
        // seconds more it is gone and the clock reads 00:02.
        Run(1.9f);
        Assert.Equal("00:00", Text(Timer));
        Run(2.2f);
        Assert.False(Shown("Main/Game/DayPopup"));
        Assert.Equal("00:02", Text(Timer));
        // A stored cycle is left as it was on an ordinary day.
        Assert.Equal("null,3,null,null,null", PlayerPrefs.GetString("dayEventList"));
        Assert.Empty(Exceptions);
    }

    // The cycle is drawn anew and stored when nothing is stored and on every fifth day.
    [Theory]
    [InlineData("0", "", 1)]
    [InlineData("4", "null,null,null,null,null", 0)]
    public void TheEventCycleIsShuffledAndStoredWhenEmptyAndOnTheFifthDay(string days, string stored, int index)
    {
        // Days 0 with nothing stored and days 4 with a quiet cycle both cause a redraw. The new
        // cycle holds 0, 3, 4 and two nulls in some order.
        StartWith("totalDays", days, "dayEventList", stored);
        Click("Main/UserInterface/EnterGamePanel/PlayBtn");
        Click("Main/UserInterface/CitySelectPanel/PlayBtn");
        Click("Main/Game/NewGamePanel/StartBtn");

        string[] cycle = PlayerPrefs.GetString("dayEventList").Split(',');
        Assert.Equal(new[] { "0", "3", "4", "null", "null" }, cycle.OrderBy(e => e));
        // The day's slot is the increased day count mod 5, so day 1 uses slot 1 and day 5 uses
        // slot 0. The popup shows only when that slot holds an event.
        Assert.Equal(cycle[index] != "null", Shown(Popup));
    }

    // The first day starts with 10 dough a pan, and a fill takes 8.
    [Fact]
    public void TapFillsAPanTheCakeFriesTapTossesItAndASidewaysDragServesIt()
    {
        Day();
        Assert.True(Shown(Pan));
        Assert.False(Shown("Main/Game/Kitchen_1(Clone)/PanManager/Pan_2"));
        Assert.False(Shown("Main/Game/Kitchen_1(Clone)/PanManager/Pan_3"));

        // Only pan 1 is present on day one.
        Click(Pan);
        Assert.Equal(2, ClientDataVo.userData.dough);
        // The pan indicator appears after 1.1 seconds.
        Run(1.1f);
        Assert.True(Shown(Pan + "/PanIndicator"));
        Run(3);
        PanCakeVo cake = Get<PanCakeUI>(Cake).panCakeVo;
        float back = cake.backSide.fryValue;
        // Three seconds later the indicator's state is the back side's fry value over 200, and the
        // back side has fried five times as much as the front.
        Assert.Equal(back / 200f, Get<PanIndicatorUI>(Pan + "/PanIndicator").stateValue);
        Assert.Equal(back, 5 * cake.frontSide.fryValue, 1);

        // A tap tosses the cake, which moves for about a second. Afterwards the new front holds at
        // least the old back's value, and the new back is below it, so the sides have swapped.
        Click(Pan);
        Assert.True(Get<PanCakeUI>(Cake).isMoving);
        Run(1.2f);
        Assert.False(Get<PanCakeUI>(Cake).isMoving);
        float front = cake.frontSide.fryValue;
        Assert.True(front >= back && cake.backSide.fryValue < back);
        back = cake.backSide.fryValue;
        Run(1);
        // The five-to-one rate holds for the new sides over the next second.
        Assert.Equal(cake.backSide.fryValue - back, 5 * (cake.frontSide.fryValue - front), 1);

        int cash = ClientDataVo.userData.cash;
        // A drag from -300 to 100 serves the cake. After 0.6 seconds the cake is gone, cash is up
        // by its conditionPrice, and the effect label ends with that price.
        Drag(Cake, new Vector3(-300, 0, 0), new Vector3(100, 0, 0));
        Run(0.6f);
        Assert.False(Shown(Cake));
        Assert.Equal(cash + cake.conditionPrice, ClientDataVo.userData.cash);
        Assert.EndsWith(cake.conditionPrice + "$", Text("Main/Game/EffectContainer/LabelEffect(Clone)/Label"));
        Assert.Empty(Exceptions);
    }

    // Down trashes, sideways or up serves, about 45 degrees snaps back, and a short drag is a tap.
    [Theory]
    [InlineData(0, -200, "trash")]
    [InlineData(0, 200, "serve")]
    [InlineData(-100, 100, "back")]
    [InlineData(10, 10, "toss")]
    public void ADragOnTheCakeEndsByItsDirectionAndLength(float dx, float dy, string outcome)
    {
        Day();
        Click(Pan);
        Run(3);
        PanCakeUI cake = Get<PanCakeUI>(Cake);
        int cash = ClientDataVo.userData.cash;

        Drag(Cake, new Vector3(-300, 0, 0), new Vector3(-300 + dx, dy, 0));
        // Every outcome but snapping back starts a move, and after 0.6 seconds only a toss is
        // still moving.
        Assert.Equal(outcome != "back", cake.isMoving);
        Run(0.6f);
        Assert.Equal(outcome == "toss", cake.isMoving);
        // Trashing and serving both move the cake into bakedPanCakes, and cash rises by their
        // summed conditionPrice.
        List<PanCakeVo> baked = Get<PanManagerUI>("Main/Game/Kitchen_1(Clone)/PanManager").bakedPanCakes;
        Assert.Equal(outcome == "trash" || outcome == "serve" ? 1 : 0, baked.Count);
        Assert.Equal(outcome == "trash", cake.panCakeVo.trashed);
        Assert.Equal(cash + baked.Sum(p => p.conditionPrice), ClientDataVo.userData.cash);
        Assert.Equal(baked.Count == 0, Shown(Cake));
        // Whatever the outcome, the cake object stays under the pan and unpaused.
        Assert.Equal(Find(Pan).transform, cake.transform.parent);
        Assert.False(cake.pause);
    }

    [Fact]
    public void AnOverheatedCakeRaisesTheFireIndicatorOnce()
    {
        Day("dayEventList", "null,3,null,null,null");
        InspectorIndicatorUI fire = Get<InspectorIndicatorUI>("Main/Game/DayEvent/IndicatorContainer/InspectionIndicator(Clone)");
        // After 6 seconds of frying the fire indicator is still at zero.
        Click(Pan);
        Run(6);
        Assert.Equal(0f, fire.value);

        // By 13 seconds the cake is overheated: the pan indicator turns red, the fire indicator
        // rises by 0.2 and the increase sound plays. Three more seconds add nothing, so each cake
        // counts only once.
        Run(7);
        Assert.True(Get<PanCakeUI>(Cake).panCakeVo.overheat);
        Assert.True(Get<PanIndicatorUI>(Pan + "/PanIndicator").isRed);
        Assert.Equal(0.2f, fire.value, 3);
        Assert.Contains("inspector-increase", Sounds);
        Run(3);
        Assert.Equal(0.2f, fire.value, 3);
    }

    [Fact]
    public void TheFillButtonOpensTheDoughPanelAndTheRecipeInOrderRefillsTheDough()
    {
        Day("ringStoveItems", "2");
        // With 2 stored for ringStoveItems the day starts with 20 dough.
        Assert.Equal(20, ClientDataVo.userData.dough);
        Assert.True(Shown("Main/Game/Dough/FillButton"));

        Click("Main/Game/Dough/FillButton");
        Assert.True(Shown(DoughPanel));
        Assert.False(Shown("Main/Game/Dough/FillButton"));
        // A correct milk drop hides that ingredient and sets the dish fill to 1.
        Mix("Milk");
        Assert.False(Shown(DoughPanel + "/IngredientsContainer/Ingredients_1(Clone)/Milk"));
        Assert.Equal(1, Get<DoughDishUI>(DoughPanel + "/DoughDish").fillValue);
        // Flour and egg complete the recipe, adding PanCakePrice.doughFill dough and taking cash
        // from 100 to 90; two effect labels appear.
        Mix("Flour", "Egg");
        Assert.Equal(20 + PanCakePrice.doughFill, ClientDataVo.userData.dough);
        Assert.Equal(90, ClientDataVo.userData.cash);
        Assert.Equal(2, Find("Main/Game/EffectContainer").transform.childCount);

        // The panel closes between 0.9 and 1.1 seconds after the last drop, and the fill button
        // stays hidden.
        Run(0.9f);
        Assert.True(Shown(DoughPanel));
        Run(0.2f);
        Assert.False(Shown(DoughPanel));
        Assert.False(Shown("Main/Game/Dough/FillButton"));
        Assert.Empty(Exceptions);
    }

    // A wrong or missed ingredient changes nothing; the dough bar opens the panel with a full pack
    // in the container's row. A later day halves the 17 a pan that the kitchen starts with.
    [Fact]
    public void TheDoughPanelTakesOnlyTheNextIngredientOnTheDish()
    {
        Day("totalDays", "1");
        Click("Main/Game/TopMenu/DoughBar");
        // Egg out of order is rejected.
        Mix("Egg");
        string milk = DoughPanel + "/IngredientsContainer/Ingredients_1(Clone)/Milk";
        // Milk sits in the row at y -300. A drag to (600, 600) misses the dish, so milk stays and
        // the fill stays 0.
        Assert.Equal(-300, Find(milk).transform.position.y);
        Drag(milk, Find(milk).transform.position, new Vector3(600, 600, 0));
        // Among ingredient and mix sounds only one error plays; the missed drop makes no sound.
        Assert.Equal(new[] { "ingredients-error" }, Sounds.Where(s => s.StartsWith("ingredients") || s.StartsWith("mix")));
        Assert.True(Shown(milk));
        Assert.True(Shown(DoughPanel + "/IngredientsContainer/Ingredients_1(Clone)/Egg"));
        Assert.Equal(0, Get<DoughDishUI>(DoughPanel + "/DoughDish").fillValue);

        Mix("Milk", "Flour", "Egg");
        Run(1.1f);
        Assert.Equal(59, ClientDataVo.userData.dough);
        // Reopening after a full mix gives a fresh pack: milk is back and the dish is empty.
        Click("Main/Game/TopMenu/DoughBar");
        Assert.True(Shown(milk));
        Assert.Equal(0, Get<DoughDishUI>(DoughPanel + "/DoughDish").fillValue);
    }

    [Fact]
    public void APowerCutStopsThePansUntilEverySwitchIsBackOn()
    {
        PanCakeVo cake = CutThePower();
        // CutThePower leaves 5 of the 6 switches off and brings up the dark shadow.
        Assert.Equal(5, Enumerable.Range(1, 6).Count(i => !Get<SwitchUI>(Switches + i).value));
        Assert.True(Shown("Main/Game/DarkShadow"));
        float fried = cake.backSide.fryValue;
        // During the cut the back side gains nothing over 1.1 seconds, and the electricity button
        // appears.
        Run(1.1f);
        Assert.Equal(fried, cake.backSide.fryValue);
        Assert.True(Shown("Main/Game/ElectricityButton"));

        Click("Main/Game/ElectricityButton");
        Assert.True(Shown("Main/Game/SwitchPanel"));
        // Clicking each switch once and closing the panel ends the cut, and frying resumes.
        for (int i = 1; i <= 6; i++)
        {
            Click(Switches + i);
        }
        Click("Main/Game/SwitchPanel/CloseButton");
        Assert.False(Shown("Main/Game/DarkShadow"));
        Assert.False(Shown("Main/Game/ElectricityButton"));
        Run(1);
        Assert.True(cake.backSide.fryValue > fried);
        Assert.Empty(Exceptions);
    }

    // Closing with a switch still off keeps the cut; the dough panel hides the button meanwhile.
    [Fact]
    public void ThePowerStaysOffUntilEverySwitchIsOn()
    {
        PanCakeVo cake = CutThePower();
        Run(1.1f);
        Click("Main/Game/ElectricityButton");
        // Turning on only the first switch found off leaves others off, so closing the panel keeps
        // the cut.
        Click(Switches + Enumerable.Range(1, 6).First(i => !Get<SwitchUI>(Switches + i).value));
        Click("Main/Game/SwitchPanel/CloseButton");
        Assert.True(Shown("Main/Game/DarkShadow"));
        Assert.True(Shown("Main/Game/ElectricityButton"));
        float fried = cake.backSide.fryValue;

        // The dough bar hides the electricity button until the mixed panel closes; the cake still
        // does not fry.
        Click("Main/Game/TopMenu/DoughBar");
        Assert.False(Shown("Main/Game/ElectricityButton"));
        Mix("Milk", "Flour", "Egg");
        Run(1.1f);
        Assert.True(Shown("Main/Game/ElectricityButton"));
        Assert.Equal(fried, cake.backSide.fryValue);
    }

    // 1 to 3 cuts in rising order within the day's middle 90%, only on a power day.
    [Fact]
    public void PowerBreaksFallInsideTheDayOnlyOnAPowerDay()
    {
        Day("dayEventList", "null,0,null,null,null");
        for (int i = 0; i < 50; i++)
        {
            // Each call draws new break times for a 720-second day. The bounds are 5% and 95% of
            // 720: 0.05 × 720 = 36 and 0.95 × 720 = 684.
            List<float> breaks = Get<DayEventUI>("Main/Game/DayEvent").GetPowerBreakTs(720);
            Assert.InRange(breaks.Count, 1, 3);
            Assert.Equal(breaks.OrderBy(b => b), breaks);
            Assert.All(breaks, b => Assert.InRange(b, 36, 684));
        }
        // A quiet cycle yields no breaks.
        Day();
        Assert.Empty(Get<DayEventUI>("Main/Game/DayEvent").GetPowerBreakTs(720));
    }

    private static PanCakeVo CutThePower()
    {
        // Seed 17 fixes where the first break falls in the switch panel's private breakPoints
        // list.
        UnityEngine.Random.InitState(17);
        Day("dayEventList", "null,0,null,null,null");
        float cut = Field<List<float>>(Get<SwitchPanelUI>("Main/Game/SwitchPanel"), "breakPoints")[0];
        // Time is stepped to 4 seconds before the first break. A pour is made there, and then at
        // most 200 steps are run until the shadow shows.
        while (Get<GameUI>("Main/Game").timerUI.timePassed < cut - 4)
        {
            Step();
        }
        Click(Pan);
        for (int i = 0; i < 200 && !Shown("Main/Game/DarkShadow"); i++)
        {
            Step();
        }
        return Get<PanCakeUI>(Cake).panCakeVo;
    }

    // A start with these prefs (key, value pairs) stored; the event cycle is quiet unless they set one.
    private static void StartWith(params string[] prefs)
    {
        Start();
        // The quiet cycle is written before the pairs, so a pair for dayEventList overrides it.
        PlayerPrefs.SetString("dayEventList", "null,null,null,null,null");
        for (int i = 0; i < prefs.Length; i += 2)
        {
            PlayerPrefs.SetString(prefs[i], prefs[i + 1]);
        }
        PlayerPrefs.Save();
        Start(keepPrefs: true);
    }

    private static void Day(params string[] prefs)
    {
        StartWith(prefs);
        StartDay();
    }

    private static List<string> Sounds
    {
        // Collects the names of clips played as one-shots on every audio source on Main, source by
        // source.
        get { return Find("Main").GetComponents<AudioSource>().SelectMany(s => s.oneShots).Select(c => c.name).ToList(); }
    }

    private static void Mix(params string[] names)
    {
        foreach (string name in names)
        {
            string path = DoughPanel + "/IngredientsContainer/Ingredients_1(Clone)/" + name;
            // Each ingredient is dragged from its current position to the dish's position, in the
            // order given.
            Drag(path, Find(path).transform.position, Find(DoughPanel + "/DoughDish").transform.position);
        }
    }
}
