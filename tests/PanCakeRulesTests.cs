/*
 * Checks the pancake rules by driving the value objects directly. A side's fry value grows over
 * engine time, two sides set a cake's condition and price, pausable time stamps count, and game
 * stats total a day. Quests then judge those stats. The private helpers build fried sides, cakes
 * and whole days of cakes, so each test can name a cake by a letter and predict its numbers. Every
 * test calls Data() before building anything, and time moves only through EngineHost.Step.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Harness;

public class PanCakeRulesTests
{
    // Rate 20 and a zone that halves the middle rate: 80 at 4 s, 120 at 8 s.
    private static PanCakeSideVo Fried(float seconds, float burn = 0, bool front = false)
    {
        PanCakeSideVo side = new PanCakeSideVo(20, new StatItemVo { zone = 1 / 0.85f, burn = burn });
        side.front = front;
        // The order is start, advance engine time, then UpdateValue, which is where the elapsed
        // frying is added to fryValue; the tests below keep the same step-then-update pattern.
        side.StartFry();
        EngineHost.Step(seconds);
        side.UpdateValue();
        return side;
    }

    private static PanCakeVo Cake(float seconds1, float seconds2, float cash = 0)
    {
        // Both sides are back sides with no burn, so only the cake's cash value varies; the price
        // tests set it to 0.25.
        PanCakeVo cake = new PanCakeVo(new StatItemVo { cash = cash });
        cake.panSide1Vo = Fried(seconds1);
        cake.panSide2Vo = Fried(seconds2);
        return cake;
    }

    // One cake a letter: Perfect, Good, Normal, Bad, Terrible, trashed (X).
    private static List<PanCakeVo> Cakes(string letters)
    {
        // Rows follow the letters of "PGNBTX". By Fried's bands, P fries both sides to 100, G
        // gives 90 and 100, N 90 and 90, and B 80 and 80. T has a 40 side, below the 50 floor. X
        // is a P cake that is then marked trashed.
        float[][] seconds = { new[] { 6f, 6f }, new[] { 5f, 6f }, new[] { 5f, 5f }, new[] { 4f, 4f }, new[] { 2f, 6f }, new[] { 6f, 6f } };
        return letters.Select(l =>
        {
            // A letter outside the six gives -1 here, so callers keep to these six letters.
            int i = "PGNBTX".IndexOf(l);
            PanCakeVo cake = Cake(seconds[i][0], seconds[i][1]);
            cake.trashed = l == 'X';
            return cake;
        }).ToList();
    }

    private static GameStatsVo Stats(string letters, int ingredients = 0, int penalty = 0)
    {
        GameStatsVo stats = new GameStatsVo();
        // The fourth argument is 1 whenever a penalty is given and 0 otherwise; these cakes carry
        // no cash bonus.
        stats.CalculateStats(Cakes(letters), ingredients, penalty, penalty > 0 ? 1 : 0);
        return stats;
    }

    // Full rate to 80, middle rate to 120, full rate again; burn, the front side, the sprite.
    [Fact]
    public void SideFriesByBandsAndShowsItsSprite()
    {
        Data();

        // Worked bands: 2 s at 20 gives 40. 6 s is 80 plus 2 s at the halved 10, so 100. 9 s is
        // 120 plus 1 s at 20, so 140. A burn of 0.5 gives 2 s to 60, which is 30 a second. A front
        // side fried 10 s, which would reach 160 as a back side, reads 40.
        Assert.Equal(40, Fried(2).fryValue, 3);
        Assert.Equal(100, Fried(6).fryValue, 3);
        Assert.Equal(140, Fried(9).fryValue, 3);
        Assert.Equal(60, Fried(2, burn: 0.5f).fryValue, 3);
        PanCakeSideVo front = Fried(10, front: true);
        Assert.Equal(40, front.fryValue, 3);
        Assert.Equal(2, front.spriteIndex);
        Assert.Equal(0.2f, front.spriteAlpha, 3);
    }

    // From 170 the overheat adds 50 a second on top of frying, kept over a flip; it stops at 200.
    [Fact]
    public void OverheatFrom170AddsFiftyASecondUpTo200()
    {
        Data();
        // 10.25 s gives 120 plus 2.25 s at 20, which is 165 and still under 170.
        PanCakeSideVo side = Fried(10.25f);
        Assert.False(side.overheat);

        // Another 0.5 s at 20 reaches 175, and passing 170 sets overheat.
        EngineHost.Step(0.5f);
        side.UpdateValue();
        Assert.True(side.overheat);
        Assert.Equal(175, side.fryValue, 3);
        // 0.25 s adds 5 from frying plus 12.5 from overheat: 175 + 17.5 = 192.5.
        EngineHost.Step(0.25f);
        side.UpdateValue();
        Assert.Equal(192.5f, side.fryValue, 3);
        // No time passes between stop, start and update, so the value must stay 192.5.
        side.StopFry();
        side.StartFry();
        side.UpdateValue();
        Assert.Equal(192.5f, side.fryValue, 3);
        // 0.5 s would add 10 from frying plus 25 from overheat, making 227.5. The value is held at
        // 200, with sprite index 11 at alpha 0.
        EngineHost.Step(0.5f);
        side.UpdateValue();
        Assert.Equal(200, side.fryValue);
        Assert.Equal(11, side.spriteIndex);
        Assert.Equal(0, side.spriteAlpha);
    }

    // Either side outside 50..150 is TERRIBLE, else the average's band; price with cash bonus.
    [Theory]
    [InlineData(2.5f, 9.5f, PanCakeCondition.PERFECT, 12)]
    [InlineData(5f, 6f, PanCakeCondition.GOOD, 10)]
    [InlineData(5f, 5f, PanCakeCondition.NORMAL, 7)]
    [InlineData(4f, 4f, PanCakeCondition.BAD, 5)]
    [InlineData(2.45f, 9.5f, PanCakeCondition.TERRIBLE, 2)]
    [InlineData(9.5f, 2.45f, PanCakeCondition.TERRIBLE, 2)]
    [InlineData(10f, 2.5f, PanCakeCondition.TERRIBLE, 2)]
    [InlineData(2.5f, 10f, PanCakeCondition.TERRIBLE, 2)]
    public void ConditionBandsAndPrice(float seconds1, float seconds2, PanCakeCondition condition, int price)
    {
        Data();
        // Worked cases: 2.5 s gives 50 and 9.5 s gives 150, both on the limits, averaging 100 for
        // PERFECT. 5 and 6 s average 95, 5 and 5 give 90, and 4 and 4 give 80. 2.45 s gives 49 and
        // 10 s gives 160, each just outside, so either order is TERRIBLE. Prices include the 0.25
        // cash bonus.
        PanCakeVo cake = Cake(seconds1, seconds2, 0.25f);

        Assert.Equal(condition, cake.panCakeCondition);
        Assert.Equal(price, cake.conditionPrice);
    }

    [Fact]
    public void TrashedCakeEarnsTheTrashedProfitAndPricesFollowTheCity()
    {
        Data();
        // A 6 s and 6 s cake is PERFECT; after switching the user's city to the second list entry,
        // the same cake reads 50, so the price follows the city at the time it is read.
        PanCakeVo cake = Cake(6, 6, 0.25f);
        ClientDataVo.userData.city = ClientDataVo.gameData.cityList[1];
        Assert.Equal(50, cake.conditionPrice);

        // Trashing overrides the fried condition, and a trashed cake earns 0.
        cake.trashed = true;
        Assert.Equal(PanCakeCondition.TRASHED, cake.panCakeCondition);
        Assert.Equal(0, cake.conditionPrice);
    }

    // Overlapping pause and system pause count once; an unpausable stamp runs on.
    [Fact]
    public void OverlappingPausesStopTheStampUntilBothEnd()
    {
        Data();
        // true makes a stamp that pauses; false makes one that ignores both kinds of pause.
        TimeStamp ts = TimeStampManager.CreateTs(true);
        TimeStamp unpausable = TimeStampManager.CreateTs(false);
        ts.Start();
        unpausable.Start();

        EngineHost.Step(1);
        ts.Pause();
        EngineHost.Step(1);
        TimeStampManager.SysPause();
        EngineHost.Step(1);
        // Only the first second counted. The own pause and the system pause overlapped over
        // seconds 2 to 4, and UnPause alone does not resume the stamp. The unpausable stamp
        // counted all 4.
        ts.UnPause();
        EngineHost.Step(1);
        Assert.Equal(1, ts.duration);
        Assert.Equal(4, unpausable.duration);
        TimeStampManager.SysUnPause();
        EngineHost.Step(1);
        Assert.Equal(2, ts.duration);

        // Reverse order: system pause first, own pause during it; lifting the system pause still
        // leaves the own pause, so only the final second counts.
        TimeStampManager.SysPause();
        EngineHost.Step(1);
        ts.Pause();
        TimeStampManager.SysUnPause();
        EngineHost.Step(1);
        Assert.Equal(2, ts.duration);
        ts.UnPause();
        EngineHost.Step(1);
        Assert.Equal(3, ts.duration);
    }

    // Made during a system pause it waits; Stop keeps the duration; destroyed, it is not paused.
    [Fact]
    public void StampsMadeDuringSystemPauseStoppedAndDestroyed()
    {
        Data();
        TimeStampManager.SysPause();
        // Started while the system pause is on, the stamp counts nothing until SysUnPause.
        TimeStamp late = TimeStampManager.CreateTs(true);
        late.Start();
        EngineHost.Step(1);
        Assert.Equal(0, late.duration);
        TimeStampManager.SysUnPause();
        EngineHost.Step(2);
        // After Stop the extra second is not counted, and duration stays 2.
        late.Stop();
        EngineHost.Step(1);
        Assert.False(late.isRunning);
        Assert.Equal(2, late.duration);

        TimeStamp gone = TimeStampManager.CreateTs(true);
        gone.Start();
        // After DestroyTs the SysPause does not affect this stamp, so its second still counts.
        TimeStampManager.DestroyTs(gone);
        TimeStampManager.SysPause();
        EngineHost.Step(1);
        Assert.Equal(1, gone.duration);
    }

    // Totals, profit less ingredients and penalties, the score without trashed cakes, Reset.
    [Fact]
    public void StatsTotalProfitAndScoreThenReset()
    {
        Data();
        // P earns 10, each G 8, T 2 and the trashed X nothing; ingredients 5 and penalty 3 come
        // off, so profit is 20.
        GameStatsVo stats = Stats("PGTXG", 5, 3);

        Assert.Equal(2, stats.GetCountByCondition(PanCakeCondition.GOOD));
        Assert.Equal(16, stats.GetPriceByCondition(PanCakeCondition.GOOD));
        Assert.Equal(2, stats.GetPriceByCondition(PanCakeCondition.TERRIBLE));
        Assert.Equal(1, stats.trashedCount);
        Assert.Equal(10 + 16 + 2 - 5 - 3, stats.profit);
        Assert.Equal(1 + 1.5f - 0.3f, stats.statsVal, 4);
        // Of the five cakes the trashed one is left out of statsPanCount but still counted in
        // bakedPancakes.
        Assert.Equal(4, stats.statsPanCount);
        Assert.Equal(5, stats.bakedPancakes);

        stats.Reset();
        Assert.Equal(0, stats.GetCountByCondition(PanCakeCondition.GOOD));
        Assert.Equal(0, stats.profit);
        Assert.Equal(0, stats.statsVal);
        Assert.Equal(0, stats.bakedPancakes);
    }

    // Each quest category (city 1's list, by index) completed and not, with its progress.
    [Theory]
    [InlineData(0, "PP", 0, 0, false, 2)]
    [InlineData(0, "XXX", 0, 0, true, 0)]
    [InlineData(1, "PGN", 0, 0, true, 0)]
    [InlineData(1, "PNB", 0, 0, false, 1)]
    [InlineData(8, "PGG", 0, 0, false, 1)]
    [InlineData(2, "PPPPPPPPPPBT", 0, 0, true, 0)]
    [InlineData(2, "PPPPPPPPPPP", 0, 0, false, 0)]
    [InlineData(2, "PPPPPPPPPBTX", 0, 0, false, 3)]
    [InlineData(3, "PPPPPP", 0, 0, true, 0)]
    [InlineData(3, "PPPPP", 0, 0, false, 45)]
    [InlineData(4, "BPGP", 0, 0, true, 0)]
    [InlineData(4, "PGBGNP", 0, 0, false, 2)]
    [InlineData(7, "PGPGP", 0, 0, false, 1)]
    [InlineData(5, "", 2, 9, true, 0)]
    [InlineData(5, "", 1, 0, false, 1)]
    [InlineData(6, "", 0, 1, true, 0)]
    [InlineData(6, "", 9, 2, false, 2)]
    public void QuestCompletedOrProgress(int index, string cakes, int killed, int escaped, bool completed, int result)
    {
        Data();
        // Saving the quest index for city 1 and loading again makes the quest at that list index
        // active after GenerateQuest.
        PlayerPrefs.SetString("cityQuest_1", index.ToString());
        PlayerPrefs.Save();
        Data(keepPrefs: true);
        QuestManager quests = new QuestManager();
        quests.GenerateQuest();

        // Every day is built with an ingredient cost of 5. Worked case: at index 3, five P cakes
        // give 50 less 5, so the unfinished result reads 45, while six P cakes complete it. Every
        // completed row expects a result of 0.
        quests.CalculateQuestStatus(Stats(cakes, 5), killed, escaped);
        Assert.Equal(completed, quests.isCompleted);
        Assert.Equal(result, quests.resultValue);
    }

    // GenerateQuest offers a failed quest again and moves on after a completed one.
    [Fact]
    public void NextQuestOnlyAfterACompletedOne()
    {
        Data();
        QuestManager quests = new QuestManager();
        quests.GenerateQuest();
        // Two P cakes leave the first quest unfinished, so the next GenerateQuest keeps quest 1.
        // Three complete it, and the next call moves on to quest 2 with the completed flag
        // cleared.
        quests.CalculateQuestStatus(Stats("PP"), 0, 0);
        quests.GenerateQuest();
        Assert.Equal(1, quests.activeQuest.itemId);

        quests.CalculateQuestStatus(Stats("PPP"), 0, 0);
        quests.GenerateQuest();
        Assert.Equal(2, quests.activeQuest.itemId);
        Assert.False(quests.isCompleted);
    }
}
