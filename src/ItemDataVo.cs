/*
 * Describes one shop item read from JSON: its id, type, price, owning city and category, plus
 * stats built from the same JSON. The name shown is a localized key made from the category, type
 * and city.
 */
using System.Collections.Generic;

public class ItemDataVo
{
	private ItemCategory _category;

	private int _itemId;

	private int _type;

	private int _city;

	private int _price;

	private StatItemVo _stats;

	/// <summary>
	/// Category defaults to PAN. Stats are built even when json is null.
	/// </summary>
	public ItemDataVo(Dictionary<string, object> json = null, ItemCategory category = ItemCategory.PAN)
	{
		if (json != null)
		{
			JsonUtil.ReadInt(json, ref _itemId, "itemId");
			JsonUtil.ReadInt(json, ref _type, "type");
			JsonUtil.ReadInt(json, ref _price, "price");
			JsonUtil.ReadInt(json, ref _city, "city");
		}

		_stats = new StatItemVo(json);
		_category = category;
	}

	public int itemId
	{
		get { return _itemId; }
	}

	public ItemCategory category
	{
		get { return _category; }
	}

	public int type
	{
		get { return _type; }
	}

	public int price
	{
		get { return _price; }
	}

	/// <summary>
	/// Pan type 2 in city 1 looks up "pan_2_city_1_name". RING_STOVE and any other category fall to
	/// one fixed label.
	/// </summary>
	public string categoryName
	{
		get
		{
			switch (category)
			{
				case ItemCategory.PAN:
					return Locale.GetProperty("pan_" + type + "_city_" + city +  "_name");
				case ItemCategory.BURNER:
					return Locale.GetProperty("burner_" + type + "_city_" + city + "_name");
				case ItemCategory.OIL:
					return Locale.GetProperty("oil_" + type + "_city_" + city + "_name");
				case ItemCategory.SPATULA:
					return Locale.GetProperty("spatula_" + type + "_city_" + city + "_name");
				default:
					return Locale.category_ring_stove_name;
			}
		}
	}

	/// <summary>
	/// Only the default branch, which covers RING_STOVE, has a description; the four named
	/// categories return empty.
	/// </summary>
	public string categoryDescription
	{
		get
		{
			switch (category)
			{
				case ItemCategory.PAN:
					return string.Empty;
				case ItemCategory.BURNER:
					return string.Empty;
				case ItemCategory.OIL:
					return string.Empty;
				case ItemCategory.SPATULA:
					return string.Empty;
				default:
					return Locale.category_ring_stove_description;
			}
		}
	}

	public int city
	{
		get { return _city; }
	}

	public StatItemVo stats
	{
		get { return _stats; }
	}

	/// <summary>
	/// cash, burn and zone read straight through to stats.
	/// </summary>
	public float cash
	{
		get { return _stats.cash; }
	}

	public float burn
	{
		get { return _stats.burn; }
	}

	public float zone
	{
		get { return _stats.zone; }
	}

}
