/*
 * The button that opens the shop. It shows a blinking new-item icon when the player can afford an
 * upgrade and a lock icon while disabled. Clicking opens the shop with a close callback that
 * notifies listeners and re-evaluates the button. UpdateShopButton sets the enabled state from
 * city availability and the tutorial step, and the isEnabled override keeps both icons in step
 * with that state.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopButtonUI : ButtonUI {

    private ImageUI newIcon;
    private ImageUI lockIcon;
    public System.Action shopCloseCallback;

    public ShopButtonUI() {

    }

    protected override void OnInit() {
        base.OnInit();
        enabledTextColor = new Color(0.8588235f, 0.2588235f, 0.2274510f);
        disabledTextColor = new Color(0.3098039f, 0.3647059f, 0.3921569f);
        lockIcon.visible = false;
        newIcon.blinkDuration = 0.8f;
        newIcon.minBlinkScale = 0.8f;
    }

	/// <summary>
	/// Keeps references to the NewIcon and LockIcon children. Other methods use both without null
	/// checks, so both children must exist.
	/// </summary>
	protected override void PaserButtonChildrens(Transform child) {
		base.PaserButtonChildrens(child);
        if (child.name == "NewIcon") { 
			newIcon = ClipUI.AddComponent<ImageUI>(child);
		}
        if (child.name == "LockIcon") { 
            lockIcon = ClipUI.AddComponent<ImageUI>(child);
        }
    }

	protected override void OnButtonClick() {
		base.OnButtonClick();
        CommonUI.ShowShop(OnShopClose);
        // Clears the button's highlight once the shop has been opened.
        highLight = false;
    }

    private void OnShopClose() {
        if (shopCloseCallback != null)
            shopCloseCallback();
        UpdateShopButton();
    }

    public void UpdateShopButton() {
        // The button is disabled while the city is unavailable or during the game-enter tutorial
        // step. That path returns before the new-icon check, because the isEnabled override
        // already hides the icon.
        if (!ClientDataVo.userData.city.isAvailable || (TutorialManager.isActive && TutorialManager.currentStep == TutorialStep.GAME_ENTER)) {
            isEnabled = false;
            return;
        } else {
            // Switching from false to true makes the override call this method again. That nested
            // call sees no change in the setter, so the recursion stops after one level.
            isEnabled = true;
            // isEnabled is already true here, so the icon depends only on hasItemToBy.
            if (hasItemToBy && isEnabled)
                newIcon.visible = true;
            else 
                newIcon.visible = false;

            newIcon.highLight = newIcon.visible;
        }
    }

    /// <summary>
    /// Walks the categories in enum order and returns as soon as one category decides the answer.
    /// An empty city list returns false. For ring stoves, the next stove (indexed by the active pan
    /// count) being affordable returns true; otherwise the walk moves on. For other categories, the
    /// owned count is used as the index of the next item: if everything is owned the walk moves on,
    /// and otherwise the answer is whether that next item is affordable. For example, with cash
    /// 100, prices 50/120/200 and one item owned, the price checked is 120, giving false.
    /// </summary>
    bool hasItemToBy {
        get {
            List<ItemDataVo> cityItemList;
            List<ItemDataVo> userItemList;
            int userCash = ClientDataVo.userData.cash;
            foreach (ItemCategory itemCategory in System.Enum.GetValues(typeof(ItemCategory))) {
                cityItemList = ClientDataVo.gameData.GetCityItemListByCategory(itemCategory);
                if (cityItemList.Count == 0)
                    return false;
                userItemList = ClientDataVo.userData.GetCityItemListByCategory(itemCategory);
                if (itemCategory == ItemCategory.RING_STOVE) {
                    if (ClientDataVo.userData.activePans < cityItemList.Count && userCash >= cityItemList[ClientDataVo.userData.activePans].price)
                        return true;
                } else {
                    if (userItemList.Count == 0) {
                        if (userCash >= cityItemList[0].price)
                            return true;
                        else 
                            return false;
                    }
                    if (userItemList.Count == cityItemList.Count)
                        continue;
                    if (userCash >= cityItemList[userItemList.Count].price)
                        return true;
                    return false;
                }
            }
            return false;
        }
    }

	#region getters & setters
	public override bool isEnabled {
		get { return base.isEnabled; }
		set {
			// Acts only on an actual change, so repeated sets with the same value do nothing.
			if (base.isEnabled != value) {
				base.isEnabled = value;
				if (value)
					UpdateShopButton ();
				else {
					newIcon.visible = false;
					newIcon.highLight = false;
				}		
                // The lock icon is shown exactly while the button is disabled.
                lockIcon.visible = !base.isEnabled;
            }
			
		}
	}
	#endregion
}
