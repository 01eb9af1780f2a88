/*
 * Holds one city's settings read from JSON (pan limits, prices and the profit for each pancake
 * result) and the ordered list of quests that city offers. The constructor reads the numbers,
 * resolves the city's quest ids against the game-wide quest list, then restores the current quest
 * from the index saved in prefs under a per-city key. SwitchNextQuest moves forward through that
 * list and saves the new index, so the position survives a restart. A city built without JSON
 * keeps id 0, reports isAvailable false and has no quests or current quest.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CityDataVo
{

	private int _id;
	private int _price = 0;
	private int _maxPans = 0;
	private int _activePans = 0;
    private int _perfectProfit = 0;
    private int _goodProfit = 0;
    private int _normalProfit = 0;
    private int _badProfit = 0;
    private int _terribleProfit = 0;
    private int _trashedProfit = 0;
    /// <summary>
    /// Starts at -1 rather than 0, and keeps -1 when no JSON is given.
    /// </summary>
    private int _doughPrice = -1;

    /// <summary>
    /// Holds references taken from the game-wide quest list, in the order of this city's quest ids;
    /// the stored quest index refers to this order.
    /// </summary>
    List<QuestDataVo> _cityQuestList = new List<QuestDataVo>();


    private QuestDataVo _currentQuest;

	public CityDataVo(Dictionary<string, object> json = null, List<QuestDataVo> questList = null)
	{


		if (json != null)
		{
			JsonUtil.ReadInt(json, ref _id, "id");
			JsonUtil.ReadInt(json, ref _maxPans, "maxPans");
			JsonUtil.ReadInt(json, ref _activePans, "activePans");
			JsonUtil.ReadInt(json, ref _price, "price");
            JsonUtil.ReadInt(json, ref _doughPrice, "doughPrice");
            JsonUtil.ReadInt(json, ref _perfectProfit, "perfectProfit");
            JsonUtil.ReadInt(json, ref _goodProfit, "goodProfit");
            JsonUtil.ReadInt(json, ref _normalProfit, "normalProfit");
            JsonUtil.ReadInt(json, ref _badProfit, "badProfit");
            JsonUtil.ReadInt(json, ref _terribleProfit, "terribleProfit");
            JsonUtil.ReadInt(json, ref _trashedProfit, "trashedProfit");


            List<int> questIdList = new List<int>();
            JsonUtil.ReadList(json, ref questIdList, "questList");

            // Quest ids are resolved only when both the id list and the game quest list are
            // non-empty; otherwise the city has no quests.
            if (questIdList.Count > 0 && questList != null && questList.Count > 0)
            {
                foreach (int questId in questIdList)
                {
                    AddQuest(questId, questList);
                }

            }
            // Runs after the quest list is built, because the saved index is looked up in it; with
            // no JSON this never runs and the current quest stays null.
            LoadQuestCache();
        }
    }

    /// <summary>
    /// Writes the index under "cityQuest_" plus the city id, the same key LoadQuestCache reads, and
    /// flushes prefs at once.
    /// </summary>
    public void SaveCurrentQuestCache(int questIndexInList)
    {
        PrefsData.Write(questIndexInList, "cityQuest_" + _id);
        PrefsData.Save();

    }

    /// <summary>
    /// -1 means no index is stored yet and picks the first quest. An index past the last slot,
    /// or an empty list, leaves no current quest.
    /// </summary>
    private void LoadQuestCache()
    {
        int questIndexInList = -1;
        // The key includes the city id, so each city keeps its own quest position.
        PrefsData.ReadInt(ref questIndexInList, "cityQuest_" + _id);
        if (_cityQuestList.Count == 0 || questIndexInList >= _cityQuestList.Count)
        {
            _currentQuest = null;
        }
        else if (questIndexInList == -1)
        {
            _currentQuest = _cityQuestList[0];
        }
        else
        {
            _currentQuest = _cityQuestList[questIndexInList];
        }
    }

    public QuestDataVo currentQuest
    {
        get { return _currentQuest; }
    }


    /// <summary>
    /// With three quests and the current one at index 1, the index becomes 2, is saved and that
    /// quest becomes current. From the last quest the current quest becomes null and nothing is
    /// saved, so the stored index still points at the last quest. When there is no current quest
    /// nothing changes.
    /// </summary>
    public void SwitchNextQuest()
    {
        int questIndexInList = 0;
        if (_currentQuest != null)
        {
            questIndexInList = _cityQuestList.IndexOf(currentQuest);
            if (questIndexInList < _cityQuestList.Count - 1)
            {
                questIndexInList++;
                SaveCurrentQuestCache(questIndexInList);
                _currentQuest = _cityQuestList[questIndexInList];
            }
            else
            {
                _currentQuest = null;
            }
        }
    }

    /// <summary>
    /// Adds only the first quest whose itemId matches; an id with no match is skipped, and an id
    /// listed twice is added twice.
    /// </summary>
    private void AddQuest(int questId, List<QuestDataVo> questList)
    {
        foreach (QuestDataVo quest in questList)
        {
            if (questId == quest.itemId)
            {
                _cityQuestList.Add(quest);
                break;
            }
        }
    }


    public int id
	{
		get { return _id; }
	}

	public int maxPans
	{
		get { return _maxPans; }
	}

	public int activePans
	{
		get { return _activePans; }
	}

	public int price
	{
		get { return _price; }
	}

	public string name
	{
		// Looked up from Locale by city id on every read.
		get { return Locale.GetCityLabel(id); }
	}

	public int doughPrice
	{
		get { return _doughPrice; }
	}

	public int perfectProfit
	{
		get { return _perfectProfit; }
	}

	public int goodProfit
	{
		get { return _goodProfit; }
	}

	public int normalProfit
	{
		get { return _normalProfit; }
	}

	public int badProfit
	{
		get { return _badProfit; }
	}

	public int terribleProfit
	{
		get { return _terribleProfit; }
	}

	public int trashedProfit
	{
		get { return _trashedProfit; }
	}

	public bool isAvailable
	{
		// Id 0 is treated as no city, which is also the id left when no JSON was given.
		get { return (_id != 0); }
	}

    public List<QuestDataVo> questList
    {
        get { return _cityQuestList; }
    }

}
