/*
 * Holds the player's persistent state: cash, counters, bought city licenses, owned items per
 * category, dough and a stored next date. SaveUserData writes these to PrefsData, with item lists
 * stored as lists of item ids. LoadCachedUserData reads them back and rebuilds the item lists from
 * the game catalog. Several queries filter owned items by the current city.
 */
using System;
using System.Collections.Generic;

public class UserDataVo
{
    public const int DOUGH_MAX = 100;

    private int _dough;
    public CityDataVo city;
    public int totalPanCakes;
    public int totalDays;
    private DateTime _nexTappxDate;

    public int cash = 100;

    private List<ItemDataVo> ringStoveItemList = new List<ItemDataVo>();
    private List<ItemDataVo> panItemList = new List<ItemDataVo>();
    private List<ItemDataVo> burnerItemList = new List<ItemDataVo>();
    private List<ItemDataVo> oilItemList = new List<ItemDataVo>();
    private List<ItemDataVo> spatulaItemList = new List<ItemDataVo>();

    private List<int> _userCities = new List<int>();

    public UserDataVo()
    {

    }

    public void SaveUserData()
    {
        PrefsData.Write(totalDays, "totalDays");
        PrefsData.Write(cash, "cash");
        PrefsData.Write(totalPanCakes, "totalPanCakes");
        PrefsData.Write(_userCities, "userCities");

        foreach (ItemCategory category in Enum.GetValues(typeof(ItemCategory)))
        {
            SaveItemList(category);
        }
        PrefsData.Save();
    }

    void SaveItemList(ItemCategory category)
    {
        List<int> cList = new List<int>();
        // Only item ids are stored; LoadCachedItemList maps them back to catalog objects.
        List<ItemDataVo> itemList = GetItemListByCategory(category);
        for (int i = 0; i < itemList.Count; i++)
        {
            cList.Add(itemList[i].itemId);
        }
        PrefsData.Write(cList, GetCacheListName(category));
    }

    public void LoadCachedUserData(GameDataVo gameData)
    {
        PrefsData.ReadInt(ref totalDays, "totalDays");

        long tappxTicks = 0;
        PrefsData.ReadLong(ref tappxTicks, "lastTappxDateTicks");
        // Zero ticks means no date was stored, so the first date is set ten minutes ahead and
        // written immediately.
        if (tappxTicks == 0)
        {
            SaveNextTappxDate(true);
        }
        else
        {
            _nexTappxDate = new DateTime(tappxTicks);
        }

        PrefsData.ReadInt(ref cash, "cash");
        PrefsData.ReadInt(ref totalPanCakes, "totalPanCakes");
        PrefsData.ReadList(ref _userCities, "userCities");

        foreach (ItemCategory category in Enum.GetValues(typeof(ItemCategory)))
        {
            LoadCachedItemList(gameData, category);
        }
    }

    public void SaveNextTappxDate(bool firstDate = false)
    {
        if (firstDate)
        {
            // Times are taken in UTC; the first date is ten minutes ahead and later ones an hour
            // ahead, each stored as ticks.
            _nexTappxDate = DateTime.Now.ToUniversalTime().AddMinutes(10);
        }
        else
        {
            _nexTappxDate = DateTime.Now.ToUniversalTime().AddHours(1);
        }
        PrefsData.Write(_nexTappxDate.Ticks, "lastTappxDateTicks");
    }

    public bool isTappxAllow
    {
        get
        {
            // True once the current UTC time reaches the stored date; before LoadCachedUserData
            // sets it, the default DateTime makes this true.
            return DateTime.Now.ToUniversalTime().CompareTo(_nexTappxDate) >= 0;
        }
    }

    void LoadCachedItemList(GameDataVo gameData, ItemCategory category)
    {
        List<int> cachedList = new List<int>();
        PrefsData.ReadList(ref cachedList, GetCacheListName(category));

        List<ItemDataVo> allItemsList = gameData.GetItemListByCategory(category);
        List<ItemDataVo> itemsList = GetItemListByCategory(category);
        // Rebuilds owned items by walking the catalog and keeping those whose id was saved. They
        // come out in catalog order, ids no longer in the catalog are dropped, and items are
        // appended to the existing list.
        for (int i = 0; i < allItemsList.Count; i++)
        {
            if (cachedList.Contains(allItemsList[i].itemId))
            {
                itemsList.Add(allItemsList[i]);
            }
        }
    }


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
        }

        // Categories without a case get a fresh empty list, so additions to it are lost.
        return new List<ItemDataVo>();
    }

    string GetCacheListName(ItemCategory category)
    {
        string name = string.Empty;
        switch (category)
        {
            case ItemCategory.RING_STOVE:
                name = "ringStoveItems";
                break;
            case ItemCategory.PAN:
                name = "panItems";
                break;
            case ItemCategory.BURNER:
                name = "burnerItems";
                break;
            case ItemCategory.OIL:
                name = "oilItems";
                break;
            case ItemCategory.SPATULA:
                name = "spatulaItems";
                break;
        }
        return name;
    }

    public void GiveItem(ItemDataVo item)
    {
        List<ItemDataVo> itemList = GetItemListByCategory(item.category);
        // Adding keeps the list sorted with GameDataVo.SortItems; an item the list already
        // contains is ignored.
        if (!itemList.Contains(item))
        {
            itemList.Add(item);
            itemList.Sort(GameDataVo.SortItems);
        }
    }

    public bool HasItem(ItemCategory category, int itemId)
    {
        List<ItemDataVo> itemList = GetItemListByCategory(category);
        for (int i = 0; i < itemList.Count; i++)
        {
            if (itemList[i].itemId == itemId)
            {
                return true;
            }
        }
        return false;
    }

    public bool HasItem(ItemDataVo item)
    {
        return HasItem(item.category, item.itemId);
    }

    public int dough
    {
        get
        {
            return _dough;
        }
        set
        {
            _dough = value;
            // Only the upper bound is enforced: values above 100 are cut to 100, so 130 becomes
            // 100.
            if (_dough > DOUGH_MAX)
            {
                _dough = DOUGH_MAX;
            }
        }
    }

    public int activePans
    {
        get
        {
            // The city's base pan count plus one for each owned ring stove belonging to the
            // current city.
            int total = city.activePans;
            for (int i = 0; i < ringStoveItemList.Count; i++)
            {
                if (ringStoveItemList[i].city == city.id && ringStoveItemList[i].category == ItemCategory.RING_STOVE)
                {
                    total++;
                }
            }
            return total;
        }
    }

    public bool HasLicense(CityDataVo city)
    {
        // City 1 is licensed without purchase; other cities need their id in the bought list.
        if (city.id == 1)
        {
            return true;
        }
        return _userCities.Contains(city.id);
    }

    public void BuyCity()
    {
        // Buys the current city only when it is not yet licensed and is affordable, then saves
        // everything at once.
        if (!HasLicense(city) && cash >= city.price)
        {
            cash -= city.price;
            _userCities.Add(city.id);
            SaveUserData();
        }
    }

    public ItemDataVo GetLastCategoryItem(ItemCategory category)
    {
        List<ItemDataVo> list = GetItemListByCategory(category);
        ItemDataVo lastItem = null;
        // Returns the current-city item with the highest type, keeping the earlier one on ties, or
        // null if the category has none for this city.
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].city == city.id)
            {
                if (lastItem == null)
                {
                    lastItem = list[i];
                }
                else
                {
                    if (list[i].type > lastItem.type)
                    {
                        lastItem = list[i];
                    }
                }
            }
        }
        return lastItem;
    }

    public int GetCategoryCityItemCount(int city, ItemCategory category)
    {
        int total = 0;
        List<ItemDataVo> list = GetItemListByCategory(category);
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].city == city)
            {
                total++;
            }
        }
        return total;
    }

    public List<ItemDataVo> GetCityItemListByCategory(ItemCategory category)
    {
        List<ItemDataVo> cityList = new List<ItemDataVo>();
        List<ItemDataVo> list = GetItemListByCategory(category);
        // Filters by the city of ClientDataVo.userData rather than this instance's city field.
        int currentCity = ClientDataVo.userData.city.id;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].city == currentCity)
            {
                cityList.Add(list[i]);
            }
        }
        return cityList;
    }

    public int cityItemCount
    {
        get
        {
            int total = 0;
            // Sums owned current-city items over every category; categories without a list
            // contribute zero.
            foreach (ItemCategory category in Enum.GetValues(typeof(ItemCategory)))
            {
                total += GetCategoryCityItemCount(city.id, category);
            }
            return total;
        }
    }
}
