/*
 * An upgrade grid that fills its item toggles from a product list, tracks which item is offered
 * for purchase and feeds the chosen item to a StatsUI. Every toggle change is routed to
 * OnToggleCheck, which finds the first toggle that is on and reports its item to the stats view
 * and to onItemChangeCallback. Callers set productList and itemToBuy, or call ShowLockedCategory
 * for a disabled preview.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UpgradePanelUI : ClipUI {

	private List<ItemToggleUI> itemToggles = new List<ItemToggleUI> ();
	private ItemDataVo _itemToBuy;
	private StatsUI statsUI;
	public System.Action<ItemDataVo> onItemChangeCallback;

	public UpgradePanelUI () {
	}

	protected override ChildrenParseResult OnChildParse(Transform child, int index) {
		if (child.name == "StatsGrid") {
            statsUI = ClipUI.AddComponent<StatsUI>(child);
			return ChildrenParseResult.CONTINUE;
		} else if (child.name == "ItemsGrid") {
			ParseChildrens (child, ParseItemToggles);
			return ChildrenParseResult.CONTINUE;
		}
		return base.OnChildParse(child, index);
	}

    private void ParseItemToggles(Transform child) {
        ItemToggleUI itemToggleUI = ClipUI.AddComponent<ItemToggleUI>(child);
        itemToggleUI.valueChangeCallback = OnToggleCheck;
        itemToggles.Add(itemToggleUI);
    }

    /// <summary>
    /// The bool argument is ignored and every toggle is scanned. If no toggle is on, for example
    /// after one turns off, nothing is reported.
    /// </summary>
    private void OnToggleCheck(bool value) {
        ItemDataVo selectedItem = null;
        for (int i = 0; i < itemToggles.Count; i++) {
            if (itemToggles[i].value) {
                selectedItem = itemToggles[i].item;
                break;
            }
        }
        if (selectedItem != null) {
            statsUI.selectedItem = selectedItem;
            if (onItemChangeCallback != null)
                onItemChangeCallback(selectedItem);
        }
    }

	/// <summary>
	/// Toggles beyond the list length keep their previous items. A list longer than the toggle list
	/// throws ArgumentOutOfRangeException.
	/// </summary>
	void UpdateItems(List<ItemDataVo> productList) {
		statsUI.visible = true;
		for (int i = 0; i < productList.Count; i++) {
			itemToggles [i].item = productList [i];
		}
	}

	#region getters & setters
	public List<ItemDataVo> productList {
		set { UpdateItems (value); }
	}

	public ItemDataVo itemToBuy {
		get { return _itemToBuy; }
		set {
			_itemToBuy = value;
			statsUI.selectedItem = value;
			for (int i = 0; i < itemToggles.Count; i++) {
				// Items are matched by reference, and only the first match is handled. An owned
				// item is simply selected; an unowned one is enabled and selected through the
				// toggle's itemToBuy.
				if (itemToggles [i].item == _itemToBuy) {
					if (ClientDataVo.userData.HasItem(_itemToBuy))
						itemToggles [i].value = true;
					else
						itemToggles [i].itemToBuy = true;
					break;
				}
			}
		}
	}

    public void ShowLockedCategory(ItemCategory category) {
        // The statistics are hidden in this preview mode.
        statsUI.visible = false;
        List<ItemDataVo> productList = ClientDataVo.gameData.GetCityItemListByCategory(category);
        for (int i = 0; i < productList.Count; i++) {
            itemToggles[i].item = productList[i];
            // This sets the MonoBehaviour enabled flag, which is separate from the toggle's
            // isEnabled property.
            itemToggles[i].enabled = false;
        }
    }
    #endregion
}
