/*
 * Checks the end of a day and what feeds into it: roaches and the inspection indicator, game and
 * background pauses, the stats rows, quests and the face shown for the day's score. Day seeds
 * every test through prefs with the event cycle, owned cities, 1000 cash and an optional quest
 * index, then restarts so they load. It then fixes the random seed and starts a day in the chosen
 * city. The remaining helpers step time until a roach shows, smash it, mix dough or read the first
 * pan's fry value. Cash is read from the user data, so each expected figure is 1000 plus rewards,
 * minus mixes and fines.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Harness;

public class DayEndTests
{
    /// <summary>
    /// Scene paths used by the tests; the Clone suffixes name objects spawned from prefabs at run
    /// time.
    /// </summary>
    const string Roach = "Main/Game/DayEvent/RoachContainer/Roach(Clone)";
    const string Indicator = "Main/Game/DayEvent/IndicatorContainer/InspectionIndicator(Clone)";
    const string Stats = "Main/Game/StatsPanel/StatsContainer/";
    const string Quest = "Main/Game/QuestPopup/";
    const string Pan = "Main/Game/Kitchen_1(Clone)/PanManager/";
    const string Timer = "Main/Game/Kitchen_1(Clone)/Timer";
    const string Pause = "Main/Game/PausePanel";

    // A running day in the given city, with the event cycle, quest index and cash kept in prefs.
    private static void Day(string events = "null,null,null,null,null", string quest = null, int city = 1)
    {
        Start();
        PlayerPrefs.SetString("dayEventList", events);
        // userCities is stored as 2, which the city-2 test depends on; a quest index, when given,
        // is stored under cityQuest_ plus the city number.
        PlayerPrefs.SetString("userCities", "2");
        PlayerPrefs.SetString("cash", "1000");
        if (quest != null)
        {
            PlayerPrefs.SetString("cityQuest_" + city, quest);
        }
        PlayerPrefs.Save();
        Start(keepPrefs: true);
        // Seeding Unity's random just before the day repeats roach times and other draws on every
        // run, so the fixed cash figures hold.
        UnityEngine.Random.InitState(1);
        StartDay(city);
    }

    private static void NextRoach()
    {
        // Steps half a second at a time, for at most 2000 steps (1000 seconds), until a roach is
        // present; the assert fails if none appeared.
        for (int i = 0; i < 2000 && EngineHost.Find(Roach) == null; i++)
        {
            EngineHost.Step(0.5f);
        }
        Assert.True(Shown(Roach));
    }

    private static void Smash()
    {
        NextRoach();
        Click(Roach);
        // The 1.5 seconds give the smashed roach time to be removed before the next one is
        // awaited, as the first test checks.
        Run(1.5f);
    }

    private static float Fry()
    {
        // The cake's bakeValue on the first pan serves as the measure of frying progress.
        return Get<PanCakeUI>(Pan + "Pan_1/PanCake").bakeValue;
    }

    private static void MixDough()
    {
        Click("Main/Game/TopMenu/DoughBar");
        foreach (string item in new[] { "Milk", "Flour", "Egg" })
        {
            string path = "Main/Game/Dough/DoughPanel/IngredientsContainer/Ingredients_1(Clone)/" + item;
            // Each ingredient is dragged in recipe order to (0, 300); the stats test counts each
            // call as one mix.
            Drag(path, Find(path).transform.position, new Vector3(0, 300));
        }
    }

    private static RoachManagerUI Roaches
    {
        get { return Get<RoachManagerUI>("Main/Game/DayEvent/RoachContainer"); }
    }

    private static int Cash
    {
        get { return ClientDataVo.userData.cash; }
    }

    [Fact]
    public void RoachesRunAreSmashedAndEscapesFineTheHealthIndicatorOnce()
    {
        Day("null,4,null,null,null");
        // No roach is present at the start of the day.
        Assert.Null(EngineHost.Find(Roach));
        NextRoach();
        Click(Roach);
        Click(Roach);
        // After two clicks exactly one roach counts as killed and cash is up by 1.
        Assert.Equal(1001, Cash);
        Assert.Equal(1, Roaches.killedRoaches);
        Run(1.5f);
        Assert.Null(EngineHost.Find(Roach));

        NextRoach();
        // A roach left alone for 5.5 seconds changes no cash but adds 0.2 to the indicator. At the
        // day's end the fine is 20: 1001 - 20 = 981.
        EngineHost.Run(5.5f, 0.5f);
        Assert.Equal(1001, Cash);
        Assert.Equal(0.2f, Get<InspectorIndicatorUI>(Indicator).value, 3);
        EngineHost.Run(720, 0.5f);
        Assert.Equal(981, Cash);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void DayEndsWithTheLastPancakeOffShowsQuestAndStatsThenTheNextDay()
    {
        Day(quest: "5");
        // Two smashed roaches give 1002 cash before any cake is served.
        Smash();
        Smash();
        Click(Pan + "Pan_1");
        EngineHost.Run(720, 0.5f);
        // The clock has reached 12:00, but the quest popup waits because a cake is still in the
        // pan.
        Assert.Equal("12:00", Text(Timer));
        Assert.False(Shown("Main/Game/QuestPopup"));

        // A sideways drag serves the last cake; a second later the quest popup opens before the
        // stats.
        Drag(Pan + "Pan_1/PanCake", new Vector3(-300, 0), new Vector3(0, 0));
        Run(1);
        Assert.True(Shown("Main/Game/QuestPopup"));
        Assert.False(Shown("Main/Game/StatsPanel"));
        Assert.Equal("Completed", Text(Quest + "StatusLabel/Label"));
        Assert.Equal("20$", Text(Quest + "RewardLabel/Label"));
        // The served terrible cake pays 2, so 1002 + 2 = 1004; closing the popup adds the 20
        // reward, making 1024.
        Assert.Equal(1004, Cash);
        Click(Quest + "CloseButton");
        Assert.Equal(1024, Cash);
        Assert.True(Shown("Main/Game/StatsPanel"));
        Assert.Equal("x1", Text(Stats + "TerribleValue2Label/Value2"));
        Assert.Equal("2$", Text(Stats + "TerribleValue2Label/Value"));
        // The perfect row stays empty when no cake reached it, while the terrible row shows one
        // cake at 2$.
        Assert.Equal("", Text(Stats + "PerfectValue2Label/Value2"));
        Assert.Equal("2$", Text("Main/Game/StatsPanel/ProfitValueLabel/Value"));
        // The terrible cake alone gives face 7 and its label.
        Assert.True(Shown("Main/Game/StatsPanel/DayResult/FaceContainer/Face_7"));
        Assert.Equal("Terrible day", Text("Main/Game/StatsPanel/DayResult/DayLabel/Label"));

        Click("Main/Game/StatsPanel/OkBtn");
        Assert.True(Shown("Main/Game/NewGamePanel"));
        // The panel now offers the next quest in the city's list.
        Assert.Equal("quest_description_5_3", Text("Main/Game/NewGamePanel/QuestInfo/Active/DescLabel/Label"));
        Assert.Empty(Exceptions);
        Start(keepPrefs: true);
        // After a restart, the day count and the quest's item id are read back from prefs.
        Assert.Equal(1, ClientDataVo.userData.totalDays);
        Assert.Equal(1004, Cash);
        Assert.Equal(7, ClientDataVo.gameData.cityList[0].currentQuest.itemId);
    }

    [Fact]
    public void PauseStopsTheDayContinueResumesAndExitSavesAndReturnsToTheCityPanel()
    {
        // Pausing after a pour freezes both the timer text and the cake's fry value through 20
        // seconds.
        Day();
        Click(Pan + "Pan_1");
        Run(2);
        Click("Main/Game/TopMenu/PauseBtn");
        Assert.True(Shown(Pause));
        string time = Text(Timer);
        float fry = Fry();
        Run(20);
        Assert.Equal(time, Text(Timer));
        Assert.Equal(fry, Fry(), 3);

        // Play hides the panel, and 20 more seconds move the timer and fry the cake further.
        Click(Pause + "/ButtonContainer/PlayBtn");
        Assert.False(Shown(Pause));
        Run(20);
        Assert.NotEqual(time, Text(Timer));
        Assert.True(Fry() > fry);

        // Escape while playing opens the pause panel without the leave alert. Exit and then Ok
        // leave the game and store totalDays as 1.
        Key(KeyCode.Escape);
        Assert.True(Shown(Pause));
        Assert.False(Shown("Main/CommonUI/Alert2Button"));
        Click(Pause + "/ButtonContainer/ExitBtn");
        Click("Main/CommonUI/Alert2Button/OkBtn");
        Assert.False(Shown("Main/Game"));
        Assert.True(Shown("Main/UserInterface/CitySelectPanel"));
        Assert.Equal("1", PlayerPrefs.GetString("totalDays"));
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void BackgroundStopsTheDayClocksAndResumeGoesOnWhereItStopped()
    {
        Day();
        Click(Pan + "Pan_1");
        Run(2);
        TimerUI timer = Get<GameUI>("Main/Game").timerUI;
        float passed = timer.timePassed;
        float fry = Fry();
        // PauseApplication(true) sends the app to the background. For 300 seconds timePassed and
        // the fry value stay put.
        EngineHost.PauseApplication(true);
        EngineHost.Run(300, 0.5f);
        Assert.Equal(passed, timer.timePassed, 3);
        Assert.Equal(fry, Fry(), 3);

        // After resuming, 10 seconds of play add 10 to timePassed, checked to one decimal.
        EngineHost.PauseApplication(false);
        Run(10);
        Assert.Equal(passed + 10, timer.timePassed, 1);
        Assert.True(Fry() > fry);
        Assert.Empty(Exceptions);
    }

    // A point passed under another panel is used up; a covered roach can't be hit; a swipe hits.
    [Fact]
    public void RoachesRunAndDieOnlyWhileTheKitchenAloneIsInView()
    {
        Day();
        // Reads the private list of roach spawn times. With the dough panel covering the kitchen,
        // the first time passes without a roach but is removed from the list, so the count drops
        // by one.
        List<float> points = Field<List<float>>(Roaches, "timePoints");
        int count = points.Count;
        float first = points[0];
        Click("Main/Game/TopMenu/DoughBar");
        Run(first + 1);
        Assert.Null(EngineHost.Find(Roach));
        Assert.Equal(count - 1, points.Count);

        MixDough();
        NextRoach();
        // A roach clicked under the pause panel is not killed.
        Click("Main/Game/TopMenu/PauseBtn");
        Click(Roach);
        Assert.Equal(0, Roaches.killedRoaches);
        Click(Pause + "/ButtonContainer/PlayBtn");
        // After resuming, a 50-unit swipe over the roach kills it. Cash is 1000 - 5 for the mix +
        // 1 for the roach = 996.
        Drag(Roach, Vector3.zero, new Vector3(50, 0));
        Assert.Equal(1, Roaches.killedRoaches);
        Assert.Equal(996, Cash);
    }

    // Dough mixes show as a count of the city's price for the pans; profit takes them and fines off.
    [Fact]
    public void StatsCountDoughMixesTrashAndFinesAgainstProfit()
    {
        Day("null,4,null,null,null");
        // Two mixes give x2 in the ingredients row, 5 each, so -10$.
        MixDough();
        Run(1.5f);
        MixDough();
        Click(Pan + "Pan_1");
        Run(2);
        // A drag straight down from the pan trashes the cake; it is counted in the trashed row at
        // 0$.
        Drag(Pan + "Pan_1/PanCake", new Vector3(-300, 0), new Vector3(-300, -200));
        EngineHost.Run(720, 0.5f);
        Assert.True(Shown("Main/Game/QuestPopup"));
        Assert.Equal("x2", Text(Stats + "IngredientsValue2Label/Value2"));
        Assert.Equal("-10$", Text(Stats + "IngredientsValue2Label/Value"));
        Assert.Equal("x1", Text(Stats + "TrashedValue2Label/Value2"));
        Assert.Equal("0$", Text(Stats + "TrashedValue2Label/Value"));
        Assert.Equal("x1", Text(Stats + "PenaltyValue2Label/Value2"));
        Assert.Equal("-20$", Text(Stats + "PenaltyValue2Label/Value"));
        // Profit is -10 for the mixes + 0 for the trash - 20 for the fine = -30, leaving 970 cash.
        Assert.Equal("-30$", Text("Main/Game/StatsPanel/ProfitValueLabel/Value"));
        Assert.Equal(970, Cash);
    }

    [Fact]
    public void AFullIndicatorFinesAHundredOutsideCityOne()
    {
        Day("null,4,null,null,null", city: 2);
        // In city 2 the fine is 100 where city 1 charges 20: 1000 - 100 = 900.
        EngineHost.Run(720, 0.5f);
        Assert.Equal(900, Cash);
        Assert.Equal("-100$", Text(Stats + "PenaltyValue2Label/Value"));
    }

    // A quest not done shows its progress, pays nothing and is offered again the next day.
    [Theory]
    [InlineData("0", "0/3", "quest_description_0_1")]
    [InlineData("2", "0/12", "quest_description_2_1")]
    [InlineData("6", "15/1", "quest_description_5_3")]
    public void AnUnfinishedQuestShowsProgressAndStays(string quest, string progress, string description)
    {
        // Each index is left unfinished over a whole idle day. The label shows the quest's
        // progress, cash stays at 1000, and the stored index is unchanged.
        Day(quest: quest);
        EngineHost.Run(720, 0.5f);
        Assert.Equal("Not completed", Text(Quest + "StatusLabel/Label"));
        Assert.Equal(progress, Text(Quest + "RewardLabel/Label"));
        Click(Quest + "CloseButton");
        Click("Main/Game/StatsPanel/OkBtn");
        Assert.Equal(1000, Cash);
        Assert.Equal(description, Text("Main/Game/NewGamePanel/QuestInfo/Active/DescLabel/Label"));
        Assert.Equal(quest, PlayerPrefs.GetString("cityQuest_1"));
    }

    [Fact]
    public void WithNoQuestLeftTheDayGoesStraightToTheStats()
    {
        // Index 9 leaves no quest, so the popup is skipped and the new-game panel shows its
        // inactive quest block.
        Day(quest: "9");
        EngineHost.Run(720, 0.5f);
        Assert.False(Shown("Main/Game/QuestPopup"));
        Assert.True(Shown("Main/Game/StatsPanel"));
        Click("Main/Game/StatsPanel/OkBtn");
        Assert.True(Shown("Main/Game/NewGamePanel/QuestInfo/Inactive"));
        Assert.False(Shown("Main/Game/NewGamePanel/QuestInfo/Active"));
    }

    // Escape on the pause panel asks to leave; cancelling keeps the day paused.
    [Fact]
    public void EscapeOnThePausePanelAsksToLeaveAndCancelKeepsThePause()
    {
        Day();
        Click("Main/Game/TopMenu/PauseBtn");
        string time = Text(Timer);
        // Escape on the pause panel opens the leave alert. Cancel closes only the alert, and the
        // timer text stays the same through 5 seconds.
        Key(KeyCode.Escape);
        Assert.True(Shown("Main/CommonUI/Alert2Button"));
        Click("Main/CommonUI/Alert2Button/CancelBtn");
        Assert.False(Shown("Main/CommonUI/Alert2Button"));
        Assert.True(Shown(Pause));
        Run(5);
        Assert.Equal(time, Text(Timer));
        Assert.True(Shown("Main/Game"));
    }

    [Fact]
    public void LeavingBeforeTheDayStartsSavesNothing()
    {
        Start();
        Click("Main/UserInterface/EnterGamePanel/PlayBtn");
        Click("Main/UserInterface/CitySelectPanel/PlayBtn");
        Click("Main/Game/NewGamePanel/MenuBtn");
        Click("Main/CommonUI/Alert2Button/OkBtn");
        Assert.True(Shown("Main/UserInterface/CitySelectPanel"));
        // The cash pref is absent after leaving, so leaving stored nothing.
        Assert.False(PlayerPrefs.HasKey("cash"));
    }

    // Each pause holds the clocks until its own resume; a pour ended in the background fries later.
    [Fact]
    public void BackgroundAndGamePauseEachHoldTheClocks()
    {
        Day();
        TimerUI timer = Get<GameUI>("Main/Game").timerUI;
        // The game pause is set first, and the background pause and its resume come inside it.
        // After the background resume the game pause still holds, so timePassed is unchanged after
        // 20 seconds.
        Click("Main/Game/TopMenu/PauseBtn");
        float passed = timer.timePassed;
        EngineHost.PauseApplication(true);
        Run(10);
        EngineHost.PauseApplication(false);
        Run(10);
        Assert.Equal(passed, timer.timePassed, 3);
        Click(Pause + "/ButtonContainer/PlayBtn");
        // A pour made just before backgrounding does not fry during 10 background seconds.
        Click(Pan + "Pan_1");
        EngineHost.PauseApplication(true);
        Run(10);
        Assert.Equal(0, Fry());
        EngineHost.PauseApplication(false);
        Run(1);
        // After resuming, one second moves the timer to the expected 1.1 seconds more, checked to
        // one decimal, and the cake starts frying.
        Assert.Equal(passed + 1.1f, timer.timePassed, 1);
        Assert.True(Fry() > 0);
    }

    // The day's face goes by the quality score in steps of 15, each bound in the lower band.
    [Fact]
    public void TheDayFaceFollowsTheScoreBands()
    {
        Start();
        DayResultUI result = Get<DayResultUI>("Main/Game/StatsPanel/DayResult");
        // Scores above 90 give face 1 and exactly 90 gives face 2. Each further 15 down adds one:
        // 75→3, 60→4, 45→5, 30→6 and 15→7, and NaN also lands on 7. UpdateStatus is called
        // directly, with no day played.
        float[] scores = { 90.5f, 90, 75, 60, 45, 30, 15, float.NaN };
        int[] faces = { 1, 2, 3, 4, 5, 6, 7, 7 };
        for (int i = 0; i < scores.Length; i++)
        {
            result.UpdateStatus(scores[i]);
            Assert.True(Find("Main/Game/StatsPanel/DayResult/FaceContainer/Face_" + faces[i]).activeSelf);
            // The label shown is the Locale text under day_result_label_ plus the face number.
            Assert.Equal(Locale.GetProperty("day_result_label_" + faces[i]), Text("Main/Game/StatsPanel/DayResult/DayLabel/Label"));
        }
    }
}
