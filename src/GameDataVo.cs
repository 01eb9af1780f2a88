/*
 * Builds the game-wide catalogue from the parsed game data JSON: five item lists, one per shop
 * category, the quest list and the city list. Quests are parsed before cities, because each city
 * resolves its quest ids against the finished quest list. The query methods filter items by city,
 * either the current user's city or a city passed in. SortItems orders items by city and then by
 * type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameDataVo
{
	private List<ItemDataVo> ringStoveItemList = new List<ItemDataVo>();

	private List<ItemDataVo> panItemList = new List<ItemDataVo>();

	private List<ItemDataVo> burnerItemList = new List<ItemDataVo>();

	private List<ItemDataVo> oilItemList = new List<ItemDataVo>();

	private List<ItemDataVo> spatulaItemList = new List<ItemDataVo>();

    private List<CityDataVo> _cityList = new List<CityDataVo>();

    private List<QuestDataVo> _questList = new List<QuestDataVo>();


    /// <summary>
    /// The order matters: _questList must be filled before any CityDataVo is built, since each city
    /// keeps references to quests from it.
    /// </summary>
    public GameDataVo(Dictionary<string, object> json)
	{
		ParseItemLists(json["gameItems"] as Dictionary<string, object>);
        foreach (Dictionary<string, object> questJson in json["questData"] as List<object>)
        {
            _questList.Add(new QuestDataVo(questJson));
        }
        
        foreach (Dictionary<string, object> cityJson in json["cityData"] as List<object>)
        {
            _cityList.Add(new CityDataVo(cityJson, _questList));
        }

    }

    /// <summary>
    /// Each JSON list becomes ItemDataVo entries tagged with their category; the "spatualItems" key
    /// feeds the spatula list.
    /// </summary>
    private void ParseItemLists(Dictionary<string, object> gameItems)
	{
		foreach (Dictionary<string, object> ringStoveJson in gameItems["ringStoveItems"] as List<object>)
		{
			ringStoveItemList.Add(new ItemDataVo(ringStoveJson, ItemCategory.RING_STOVE));
		}

		foreach (Dictionary<string, object> panJson in gameItems["panItems"] as List<object>)
		{
			panItemList.Add(new ItemDataVo(panJson, ItemCategory.PAN));
		}

		foreach (Dictionary<string, object> burnerJson in gameItems["burnerItems"] as List<object>)
		{
			burnerItemList.Add(new ItemDataVo(burnerJson, ItemCategory.BURNER));
		}

		foreach (Dictionary<string, object> oilJson in gameItems["oilItems"] as List<object>)
		{
			oilItemList.Add(new ItemDataVo(oilJson, ItemCategory.OIL));
		}

		foreach (Dictionary<string, object> spatualJson in gameItems["spatualItems"] as List<object>)
		{
			spatulaItemList.Add(new ItemDataVo(spatualJson, ItemCategory.SPATULA));
		}
	}

    public List<CityDataVo> cityList
    {
        get { return _cityList; }
    }

	/// <summary>
	/// Named categories return the stored lists themselves, so a caller that changes them changes
	/// the catalogue. Any other value gets a new empty list, and changes to it are lost.
	/// </summary>
	public List<ItemDataVo> GetItemListByCategory(ItemCategory category)
	{
		switch (category)
		{
			case ItemCategory.RING_STOVE:
				return ringStoveItemList;
			case ItemCategory.PAN:
				return panItemList;
			case ItemCategory.BURNER:
				return burnerItemList;
			case ItemCategory.OIL:
				return oilItemList;
			case ItemCategory.SPATULA:
				return spatulaItemList;
			default:
				return new List<ItemDataVo>();
		}
	}

	/// <summary>
	/// Filters by the city of ClientDataVo.userData, so user data and its city must be loaded
	/// first. Returns a new list that keeps the source order.
	/// </summary>
	public List<ItemDataVo> GetCityItemListByCategory(ItemCategory category)
	{
		List<ItemDataVo> itemList = new List<ItemDataVo>();
		List<ItemDataVo> sourceItemList = GetItemListByCategory(category);
		int cityId = ClientDataVo.userData.city.id;
		for (int i = 0; i < sourceItemList.Count; i++)
		{
			if (sourceItemList[i].city == cityId)
			{
				itemList.Add(sourceItemList[i]);
			}
		}

		return itemList;
	}

	public int GetCategoryCityItemCount(int city, ItemCategory category)
	{
		int cityItemCount = 0;
		List<ItemDataVo> itemList = GetItemListByCategory(category);
		for (int i = 0; i < itemList.Count; i++)
		{
			if (itemList[i].city == city)
			{
				cityItemCount++;
			}
		}

		return cityItemCount;
	}

	/// <summary>
	/// Sums over every value of ItemCategory; values without a list count 0 through the default
	/// branch.
	/// </summary>
	public int CityItemCount(int city)
	{
		int cityItemCount = 0;
		foreach (ItemCategory category in Enum.GetValues(typeof(ItemCategory)))
		{
			cityItemCount += GetCategoryCityItemCount(city, category);
		}

		return cityItemCount;
	}

	/// <summary>
	/// Comparison for List.Sort that orders by city ascending, then by type ascending. Item (city
	/// 1, type 3) comes before (city 2, type 0), and (city 1, type 0) before (city 1, type 3).
	/// </summary>
	public static int SortItems(ItemDataVo item1, ItemDataVo item2)
	{
		if (item1.city > item2.city)
		{
			return 1;
		}
		else if (item1.city < item2.city)
		{
			return -1;
		}
		else
		{
			if (item1.city == item2.city)
			{
				if (item1.type > item2.type)
				{
					return 1;
				}
				else if (item1.type < item2.type)
				{
					return -1;
				}
				else
				{
					return 0;
				}
			}
		}

		return 0;
	}

}
