/*
 * Tracks the city's current quest and checks it against one round's statistics. GenerateQuest
 * resets progress and advances the city to its next quest only when the previous one was
 * completed. CalculateQuestStatus then stores the round's stats and roach counts and dispatches on
 * the quest category to a checker. Each checker either sets the completed flag or records progress
 * in resultValue.
 */
using System;
using System.Collections.Generic;

public class QuestManager
{
    private QuestDataVo _activeQuest;
    private bool _isCompleted;
    private GameStatsVo _stats;
    private int _resultValue;
    private int killedRoaches;
    private int runAwayRoaches;

    public QuestManager()
    {

    }

    public void GenerateQuest()
    {
        _resultValue = 0;
        // An unfinished quest is not advanced; the city's current quest is reloaded and retried.
        if (_activeQuest != null)
        {
            if (isCompleted)
            {
                ClientDataVo.userData.city.SwitchNextQuest();
            }
        }

        _activeQuest = ClientDataVo.userData.city.currentQuest;
        _isCompleted = false;
    }

    public QuestDataVo activeQuest
    {
        get
        {
            return _activeQuest;
        }
    }

    public bool isCompleted
    {
        get
        {
            return _isCompleted;
        }
    }

    public void CalculateQuestStatus(GameStatsVo stats, int killedRoaches, int runAwayRoaches)
    {
        this._stats = stats;
        this.killedRoaches = killedRoaches;
        this.runAwayRoaches = runAwayRoaches;

        // Categories without a case leave the status unchanged.
        if (activeQuest != null)
        {
            switch (activeQuest.category)
            {
                case QuestCategory.ROUND_AMOUNT:
                    CheckBaked(stats.bakedPancakes);
                    break;
                case QuestCategory.STATE_HIGH_AMOUNT:
                    CheckBakedState();
                    break;
                case QuestCategory.STATE_LOW_MAX_AMOUNT:
                    CheckBannedBakedState();
                    break;
                case QuestCategory.CASH_AMOUNT:
                    CheckCashAMount();
                    break;
                case QuestCategory.COMBO:
                    CheckCombo();
                    break;
                case QuestCategory.INSECTS:
                    CheckInsects();
                    break;
            }
        }
    }

    void CheckInsects()
    {
        // Category ids up to 2 are kill targets (at least value); higher ids cap how many roaches
        // may escape (at most value).
        if (activeQuest.categoryId <= 2)
        {
            if (killedRoaches >= activeQuest.value)
            {
                _isCompleted = true;
            }
            else
            {
                _resultValue = killedRoaches;
            }
        }
        else
        {
            if (runAwayRoaches <= activeQuest.value)
            {
                _isCompleted = true;
            }
            else
            {
                _resultValue = runAwayRoaches;
            }
        }
    }

    void CheckCombo()
    {
        int combo = 0;
        _resultValue = 0;
        PanCakeCondition conditionButtom;
        // Ids up to 5 and above 8 use GOOD as the threshold, ids 6 to 8 use PERFECT. A pancake
        // qualifies when its condition's enum value is at or below the threshold.
        if (activeQuest.categoryId <= 5)
        {
            conditionButtom = PanCakeCondition.GOOD;
        }
        else if (activeQuest.categoryId <= 8)
        {
            conditionButtom = PanCakeCondition.PERFECT;
        } else {
            conditionButtom = PanCakeCondition.GOOD;
        }
        List<PanCakeVo> list = _stats.panCakes;
        // Counts consecutive qualifying pancakes in list order. A non-qualifying one records the
        // streak in _resultValue if it is the longest so far, then resets it. For value 3 and the
        // pattern qualify, qualify, miss, qualify, qualify, qualify, the miss records 2 and the
        // sixth pancake completes the quest.
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].panCakeCondition <= conditionButtom)
            {
                combo++;
                if (combo >= activeQuest.value)
                {
                    _isCompleted = true;
                    break;
                }
            }
            else
            {
                if (combo > _resultValue)
                {
                    _resultValue = combo;
                }
                combo = 0;
            }
        }
    }

    void CheckCashAMount()
    {
        if (_stats.profit >= activeQuest.value)
        {
            _isCompleted = true;
        } else {
            _resultValue = _stats.profit;
        }
    }

    void CheckBaked(int count)
    {
        if (count >= activeQuest.value)
        {
            _isCompleted = true;
        } else {
            _resultValue = count;
        }
    }

    void CheckBakedState()
    {
        int total = 0;
        PanCakeCondition condition;

        // categoryId 7 and up counts conditions up to PERFECT, lower ids up to GOOD, summed over
        // every enum value.
        if(activeQuest.categoryId >= 7){
            condition = PanCakeCondition.PERFECT;
        } else {
            condition = PanCakeCondition.GOOD;
        }

        foreach (PanCakeCondition pc in Enum.GetValues(typeof(PanCakeCondition)))
        {
            if (pc <= condition)
            {
                total += _stats.GetCountByCondition(pc);
            }
        }

        if (total >= activeQuest.value)
        {
            _isCompleted = true;
        }
        else
        {
            _resultValue = total;
        }
    }

    void CheckBannedBakedState()
    {
        int total = 0;
        PanCakeCondition condition;

        // Counts pancakes at or above the threshold enum value: BAD for ids up to 4, NORMAL for 5
        // and 6, GOOD beyond.
        if(activeQuest.categoryId <= 4){
            condition = PanCakeCondition.BAD;
        } else if(activeQuest.categoryId <= 6) {
            condition = PanCakeCondition.NORMAL;
        } else {
            condition = PanCakeCondition.GOOD;
        }

        foreach (PanCakeCondition pc in Enum.GetValues(typeof(PanCakeCondition)))
        {
            if (pc >= condition)
            {
                total += _stats.GetCountByCondition(pc);
            }
        }

        // Completion also needs at least 12 pancakes baked, so a short round cannot pass by having
        // few low-rated ones.
        if (total <= activeQuest.value && _stats.bakedPancakes >= 12)
        {
            _isCompleted = true;
        }
        else
        {
            _resultValue = total;
        }
    }

    public int resultValue
    {
        get
        {
            return _resultValue;
        }
    }

    public GameStatsVo stats
    {
        get
        {
            return _stats;
        }
    }
}
