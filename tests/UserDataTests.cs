/*
 * Checks the player's saved data and the prefs helpers on their own. It covers loading back cash,
 * counters and items, buying cities, giving items, the dough cap, each city's quest index, bad
 * pref values and how panel opens are counted. Data() loads the data. Data(keepPrefs: true) loads
 * again from what was saved, which is how tests check persistence.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Harness;

public class UserDataTests
{
    private static ItemDataVo Item(ItemCategory category, int id)
    {
        // Catalogue items come from gameData, owned ones (Ids) from userData; First throws if the
        // id is missing, so only catalogue ids are used.
        return ClientDataVo.gameData.GetItemListByCategory(category).First(i => i.itemId == id);
    }

    private static int[] Ids(ItemCategory category)
    {
        return ClientDataVo.userData.GetItemListByCategory(category).Select(i => i.itemId).ToArray();
    }

    private static CityDataVo City(int index)
    {
        return ClientDataVo.gameData.cityList[index];
    }

    // Saved data loads back; items in catalogue order, unknown ids dropped.
    [Fact]
    public void SavedUserDataLoadsBack()
    {
        UserDataVo user = Data();
        user.cash = 321;
        user.totalDays = 4;
        user.totalPanCakes = 55;
        user.GiveItem(Item(ItemCategory.PAN, 3));
        user.GiveItem(Item(ItemCategory.SPATULA, 2));
        user.SaveUserData();
        // The oil list is written by hand: 42 is not in the catalogue and is dropped, and 1 and 3
        // load in catalogue order, not saved order.
        PlayerPrefs.SetString("oilItems", "3,42,1");
        PlayerPrefs.Save();

        user = Data(keepPrefs: true);
        Assert.Equal(321, user.cash);
        Assert.Equal(4, user.totalDays);
        Assert.Equal(55, user.totalPanCakes);
        Assert.Equal(new[] { 3 }, Ids(ItemCategory.PAN));
        Assert.Equal(new[] { 2 }, Ids(ItemCategory.SPATULA));
        Assert.Equal(new[] { 1, 3 }, Ids(ItemCategory.OIL));
        Assert.Empty(Ids(ItemCategory.BURNER));
    }

    // A city is bought with enough cash, once, and kept after a reload; city 1 is free.
    [Fact]
    public void BuyCityNeedsTheCashAndIsSaved()
    {
        UserDataVo user = Data();
        // With 100 cash, city 1 cannot be bought, and both cash and licence stay unchanged.
        user.city = City(1);
        user.BuyCity();
        Assert.Equal(100, user.cash);
        Assert.False(user.HasLicense(City(1)));

        user.cash = 1100;
        // 1100 pays 500 once; the second call on an owned city charges nothing.
        user.BuyCity();
        user.BuyCity();
        Assert.Equal(600, user.cash);
        // City 0 gets a licence while cash stays 600, as it costs nothing.
        user.city = City(0);
        user.BuyCity();
        Assert.True(user.HasLicense(City(0)));
        Assert.Equal("2", PlayerPrefs.GetString("userCities"));

        user = Data(keepPrefs: true);
        Assert.True(user.HasLicense(City(1)));
        Assert.Equal(600, user.cash);
    }

    // An item is given once; the last item and the active pans count only the current city's.
    [Fact]
    public void ItemsGivenOnceAndCountedForTheCurrentCity()
    {
        UserDataVo user = Data();
        // Given out of order with 3 twice, the list holds each id once in ascending order. The
        // last item is 3 in the starting city but 7 in city 1, while activePans stays 3 in both.
        user.GiveItem(Item(ItemCategory.RING_STOVE, 7));
        user.GiveItem(Item(ItemCategory.RING_STOVE, 3));
        user.GiveItem(Item(ItemCategory.RING_STOVE, 2));
        user.GiveItem(Item(ItemCategory.RING_STOVE, 3));

        Assert.Equal(new[] { 2, 3, 7 }, Ids(ItemCategory.RING_STOVE));
        Assert.Equal(3, user.GetLastCategoryItem(ItemCategory.RING_STOVE).itemId);
        Assert.Equal(3, user.activePans);
        Assert.Null(user.GetLastCategoryItem(ItemCategory.OIL));
        user.city = City(1);
        Assert.Equal(7, user.GetLastCategoryItem(ItemCategory.RING_STOVE).itemId);
        Assert.Equal(3, user.activePans);
    }

    [Fact]
    public void DoughIsCappedAtTheMaximum()
    {
        UserDataVo user = Data();
        // The dough setter holds values above DOUGH_MAX at the maximum and keeps those below it.
        user.dough = UserDataVo.DOUGH_MAX + 1;
        Assert.Equal(UserDataVo.DOUGH_MAX, user.dough);
        user.dough = 40;
        Assert.Equal(40, user.dough);
    }

    // The quest index survives a reload, the list ends with no quest, unknown quest ids skipped.
    [Fact]
    public void CityQuestIndexKeptAcrossReloadToTheEnd()
    {
        Data();
        CityDataVo city = City(1);
        Assert.Equal(new[] { 4, 1 }, city.questList.Select(q => q.itemId));
        Assert.Equal(4, city.currentQuest.itemId);
        // Moving from quest 4 to quest 1 is saved, so the reload starts at 1. Past the last quest,
        // currentQuest is null and stays null.
        city.SwitchNextQuest();

        Data(keepPrefs: true);
        city = City(1);
        Assert.Equal(1, city.currentQuest.itemId);
        city.SwitchNextQuest();
        Assert.Null(city.currentQuest);
        city.SwitchNextQuest();
        Assert.Null(city.currentQuest);
    }

    // A value that does not parse is left and its key dropped; lists append, bad entries skipped.
    [Fact]
    public void PrefsDropBadValuesAndAppendLists()
    {
        Data();
        PlayerPrefs.SetString("n", "x1");
        int n = 7;
        // An unparseable value leaves the ref untouched and deletes its key.
        PrefsData.ReadInt(ref n, "n");
        Assert.Equal(7, n);
        Assert.False(PlayerPrefs.HasKey("n"));

        PlayerPrefs.SetString("ints", "4,x,5");
        List<int> ints = new List<int> { 1 };
        // ReadList appends to what the list already holds, skipping entries that don't parse, for
        // ints and strings alike.
        PrefsData.ReadList(ref ints, "ints");
        Assert.Equal(new[] { 1, 4, 5 }, ints);
        PlayerPrefs.SetString("names", "b,c");
        List<string> names = new List<string> { "a" };
        PrefsData.ReadList(ref names, "names");
        Assert.Equal(new[] { "a", "b", "c" }, names);
    }

    // A panel opened twice needs two closes before the kitchen is alone again.
    [Theory]
    [InlineData(PanelTypes.PANEL_DOUGH)]
    [InlineData(PanelTypes.PANEL_SWITCH)]
    [InlineData(PanelTypes.PANEL_PAUSE)]
    [InlineData(PanelTypes.PANEL_EXIT)]
    [InlineData(PanelTypes.PANEL_END_GAME)]
    public void PanelOpenedTwiceNeedsTwoCloses(PanelTypes panel)
    {
        Data();
        Assert.True(PanelManager.isKitchenOnly);
        // Opening the same panel twice needs two closes: after one close the panel is still
        // counted open.
        PanelManager.OpenPanel(panel);
        PanelManager.OpenPanel(panel);
        PanelManager.ClosePanel(panel);
        Assert.False(PanelManager.isKitchenOnly);
        PanelManager.ClosePanel(panel);
        Assert.True(PanelManager.isKitchenOnly);
    }
}
