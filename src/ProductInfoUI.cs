/*
 * Shows the product chosen for a shop category: its icon, category name and price, plus a
 * stove-slot strip and description for ring stoves. SelectProduct fetches the city's items for the
 * category, sorts them by type and picks one to display. For other categories it fills the upgrade
 * panel, which reports later toggle picks back through UpdateProductInfo. Every product that is
 * displayed ends with productSelectCallback.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProductInfoUI : ClipUI {

	private LabelUI nameLabel;
	private LabelUI priceLabel;
	private RingStoveUI ringStoveUI;
    private ItemDataVo _productItem;
    private ItemIconUI itemIcon;
	private UpgradePanelUI upgradeUI;
    public System.Action productSelectCallback;

	public ProductInfoUI () {

	}

    protected override void OnInit() {
        base.OnInit();
        // Runs after child parsing, which must have found the Upgrades child, so that selections
        // in the panel redraw this info.
        upgradeUI.onItemChangeCallback = UpdateProductInfo;
    }

    protected override ChildrenParseResult OnChildParse(Transform child, int index) {
        switch (child.name) {
            case "NameLabel":
                nameLabel = ClipUI.AddComponent<LabelUI>(child);
                return ChildrenParseResult.CONTINUE;
            case "PriceLabel":
                priceLabel = ClipUI.AddComponent<LabelUI>(child);
                return ChildrenParseResult.CONTINUE;
            case "RingStoves":
                ringStoveUI = ClipUI.AddComponent<RingStoveUI>(child);
                return ChildrenParseResult.CONTINUE;
            case "ItemIcon":
                itemIcon = ClipUI.AddComponent<ItemIconUI>(child);
                return ChildrenParseResult.CONTINUE;
            case "Upgrades":
                upgradeUI = ClipUI.AddComponent<UpgradePanelUI>(child);
                return ChildrenParseResult.CONTINUE;

		}
        return base.OnChildParse(child, index);
	}
	
	public override void Localize () {
		base.Localize ();
	}

	private void UpdateProductInfo(ItemDataVo productItem) {
        _productItem = productItem;
        itemIcon.item = productItem;
		priceLabel.visible = true;
		nameLabel.labelText = productItem.categoryName;
		// For example, a price of 150 is shown as "150 " followed by the currency sign.
		priceLabel.labelText = productItem.price + " " + Locale.currency_sign;
        // The strip's type and description are written only for ring stoves; the strip's
        // visibility is set in SelectProduct.
        if (productItem.category == ItemCategory.RING_STOVE) {
            ringStoveUI.ShowType(productItem.type);
            ringStoveUI.description = productItem.categoryDescription;
		}

        if (productSelectCallback != null)
            productSelectCallback();
	}

    public void SelectProduct(ItemCategory category) {
        List<ItemDataVo> productList = ClientDataVo.gameData.GetCityItemListByCategory(category);
        // Sorts in place by ascending type, so the loops below pick the lowest type that
        // qualifies.
        productList.Sort(SortByType);
        if (category == ItemCategory.RING_STOVE) {
            ringStoveUI.visible = true;
            // For ring stoves the panel lists the city's pans but disabled, and the statistics are
            // hidden.
            upgradeUI.ShowLockedCategory(ItemCategory.PAN);
                for (int i = 0; i < productList.Count; i++) {
                    // Picks the first stove whose type exceeds the active pan count; for example,
                    // 2 active pans gives type 3. If none qualifies, nothing is redrawn and the
                    // previous product stays on screen.
                    if (productList[i].type > ClientDataVo.userData.activePans) {
                        UpdateProductInfo(productList[i]);
                        break;
                    }
                }
        } else {
            ringStoveUI.visible = false;
            upgradeUI.productList = productList;
            for (int i = 0; i < productList.Count; i++) {
                // Shows the first unowned item. If every item is owned, the last one (the highest
                // type) is shown. An empty list leaves the previous product in place.
                if (!ClientDataVo.userData.HasItem(productList[i])) {
                    UpdateProductInfo(productList[i]);
                    upgradeUI.itemToBuy = _productItem;
                    break;
                } else if (i == productList.Count-1) {
                    UpdateProductInfo(productList[i]);
                    upgradeUI.itemToBuy = _productItem;
                }
            }
        }
    }

    /// <summary>
    /// Orders items by ascending type. Equal types compare as 0, and List.Sort is not stable, so
    /// their relative order is unspecified.
    /// </summary>
    private int SortByType(ItemDataVo item1, ItemDataVo item2) {
        if (item1.type > item2.type)
            return 1;
        if (item1.type < item2.type)
            return -1;
        return 0;
    }

    #region getters & setters
    
    public ItemDataVo productItem {
        get { return _productItem; }
    }

	#endregion
}
