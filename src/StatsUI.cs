/*
 * Compares the player's combined item stats with what they would be if the selected item replaced
 * the player's item in the same category. Every child becomes a StatItemUI row, in child order.
 * Assigning selectedItem recomputes all rows.
 */
using UnityEngine;
using System.Collections.Generic;

public class StatsUI : ClipUI {

	private ItemDataVo _selectedItem;
	private List<StatItemUI> statList = new List<StatItemUI> ();

	public StatsUI () {

	}

    protected override ChildrenParseResult OnChildParse(Transform child, int index) {
        statList.Add(ClipUI.AddComponent<StatItemUI>(child));
        return base.OnChildParse(child, index);
	}


    #region getters & setters

    public ItemDataVo selectedItem {
		get { return _selectedItem; }
		set { 
			_selectedItem = value;
            UpdateStats();
		}
	}

	#endregion

	private void UpdateStats() {
        // A null selection leaves every row as it was.
        if (selectedItem != null) {
            ItemDataVo itemToCompare = null;
            // If the user owns nothing in the selected category, categoryStats stays empty, so the
            // selected item's full stats count as the gain.
            StatItemVo userStats = new StatItemVo(null);
            StatItemVo categoryStats = new StatItemVo(null);

            foreach (ItemCategory itemCategory in System.Enum.GetValues(typeof(ItemCategory))) {
                // The user total is the sum of the latest owned item in each category.
                itemToCompare = ClientDataVo.userData.GetLastCategoryItem(itemCategory);
                if (itemToCompare != null)
                    userStats.IncreaseStats(itemToCompare.stats);
                if (itemCategory == selectedItem.category && itemToCompare != null)
                    categoryStats = itemToCompare.stats;
            }
            for (int i = 0; i < statList.Count; i++) {
                UpdateStatValue(statList[i], userStats, categoryStats);
            }
        }
    }

    void UpdateStatValue(StatItemUI stat, StatItemVo userStats, StatItemVo currentUserItemStats) {
        // Stat types other than cash, zone and burn leave the row untouched.
        switch (stat.type) {
        case StatsType.CASH: 
            stat.currentValue = userStats.cash; 
            // The projected total is the current total, minus the owned item's stat in this
            // category, plus the selected item's stat. For example, a cash total of 0.5, an owned
            // pan at 0.25 and a new pan at 0.5 compare 0.5 against 0.75, shown as "+25%".
            stat.Compare (userStats.cash - currentUserItemStats.cash + selectedItem.cash);
            break;
        case StatsType.ZONE: 
            stat.currentValue = userStats.zone; 
            stat.Compare (userStats.zone -currentUserItemStats.zone+ selectedItem.zone); 
            break;
        case StatsType.BURN: 
            stat.currentValue = userStats.burn; 
            stat.Compare (userStats.burn - currentUserItemStats.burn + selectedItem.burn);
            break;
        }
    }
}
