/*
 * Shop screen: category toggles pick which item list the product view shows, and a buy button
 * spends cash on the selected product. OnChildParse binds named children to fields before OnInit
 * wires their callbacks. Opening the panel, toggling a category or buying all run UpdateCategory,
 * which picks the category, enables or disables toggles and refreshes the product and the buy
 * button. A purchase changes the shared user data, saves it and notifies the tutorial.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopPanelUI : PanelUI
{
    private TopCashPanelUI topPanelUI;
    private LabelUI headerLabel;
    private ProductInfoUI productInfoUI;
    private ButtonUI buyBtn;

    private List<CategoryToggleUI> categoryToggleList = new List<CategoryToggleUI>();

    private ItemCategory _selectedCategory;




    /// <summary>
    /// Uses the fields and toggle list filled by OnChildParse, and indexes toggle 0, so at least
    /// one toggle must exist under CategoryToggles.
    /// </summary>
    protected override void OnInit()
    {
        base.OnInit();

        for (int i = 0; i < categoryToggleList.Count; i++)
        {
            categoryToggleList[i].valueChangeCallback = OnToggleClick;
            categoryToggleList[i].value = false;
        }

        buyBtn.disabledTextColor = new Color(79f/255f, 93f/255f, 100f/255f);
        categoryToggleList[0].value = true;
        topPanelUI.backButtonCallback = Close;
        visible = false;
        buyBtn.clickCallback = OnBuyClicked;
        productInfoUI.productSelectCallback = UpdateButtonState;

    }

    /// <summary>
    /// Each child of CategoryToggles becomes one toggle through GetCategoryToggles, so the list
    /// order follows the hierarchy order; index 0 is the first child.
    /// </summary>
    protected override ChildrenParseResult OnChildParse(Transform child, int index)
    {
        switch (child.name)
        {
            case "TopPanel":
                topPanelUI = AddComponent<TopCashPanelUI>(child);
                return ChildrenParseResult.CONTINUE;
            case "HeaderLabel":
                headerLabel = AddComponent<LabelUI>(child);
                return ChildrenParseResult.CONTINUE;
            case "ProductInfo":
                productInfoUI = AddComponent<ProductInfoUI>(child);
                return ChildrenParseResult.CONTINUE;
            case "BuyBtn":
                buyBtn = AddComponent<ButtonUI>(child);
                return ChildrenParseResult.CONTINUE;
            case "CategoryToggles":
                ParseChildrens(child, GetCategoryToggles);
                return ChildrenParseResult.CONTINUE;
            default:
                return base.OnChildParse(child, index);
        }
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape closes the shop unless the tutorial is active and on the BUY_PAN_SHOP_OPENED
            // step.
            if (!TutorialManager.isActive || TutorialManager.currentStep != TutorialStep.BUY_PAN_SHOP_OPENED)
            {
                Close();
            }
        }
    }

    public override void Localize()
    {
        base.Localize();
        headerLabel.labelText = Locale.shop_panel_label;
        buyBtn.label = Locale.shop_buy_btn_label;
    }

    private void OnToggleClick(bool value)
    {
        UpdateCategory();
    }

    /// <summary>
    /// While the user has fewer active pans than the city's maximum, the PAN toggle is switched on
    /// and the category becomes RING_STOVE. Otherwise the first toggle that is on decides the
    /// category.
    /// </summary>
    private void UpdateCategory()
    {

        if (ClientDataVo.userData.activePans < ClientDataVo.userData.city.maxPans)
        {
            for (int i = 0; i < categoryToggleList.Count; i++)
            {
                if (categoryToggleList[i].category == ItemCategory.PAN)
                {
                    categoryToggleList[i].value = true;
                    _selectedCategory = ItemCategory.RING_STOVE;
                    break;
                }
            }
        }
        else
        {
            for (int i = 0; i < categoryToggleList.Count; i++)
            {
                if (categoryToggleList[i].value == true)
                {
                    _selectedCategory = categoryToggleList[i].category;
                    break;
                }
            }
        }

        // Starts at 1, so the first toggle always stays enabled; the others are disabled while
        // RING_STOVE is selected.
        for (int i = 1; i < categoryToggleList.Count; i++)
        {
            categoryToggleList[i].isEnabled = (_selectedCategory != ItemCategory.RING_STOVE);
        }
        productInfoUI.SelectProduct(selectedCategory);
        UpdateButtonState();
    }

    private void GetCategoryToggles(Transform child)
    {
        categoryToggleList.Add(AddComponent<CategoryToggleUI>(child));
    }

    /// <summary>
    /// The price is not checked here; this relies on UpdateButtonState having enabled the button
    /// only for an affordable item that is not owned. UpdateCategory runs after the purchase so the
    /// category and button reflect the new pan count and ownership.
    /// </summary>
    public void OnBuyClicked()
    {
        SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Buy", "Item", productInfoUI.productItem.category.ToString(), productInfoUI.productItem.categoryName);
        ClientDataVo.userData.cash -= productInfoUI.productItem.price;
        ClientDataVo.userData.GiveItem(productInfoUI.productItem);
        ClientDataVo.userData.SaveUserData();
        TutorialManager.OnPanBuyed();
        UpdateCategory();
        topPanelUI.UpdateCashValue();
        buyBtn.highLight = false;
    }

    /// <summary>
    /// Enabled only when a product is selected, its price is at most the user's cash, and the user
    /// does not own it yet. With cash 100, price 100 enables it and price 101 does not.
    /// </summary>
    private void UpdateButtonState()
    {
        buyBtn.isEnabled = false;
        if (productInfoUI.productItem != null && productInfoUI.productItem.price <= ClientDataVo.userData.cash)
        {
            if (!ClientDataVo.userData.HasItem(productInfoUI.productItem))
            {
                buyBtn.isEnabled = true;
            }

        }
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        topPanelUI.UpdateCashValue();
        UpdateCategory();
        TutorialManager.OnShopOpen(buyBtn);
        SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "Open", "cash", ClientDataVo.userData.cash);
    }

    public ItemCategory selectedCategory
    {
        get { return _selectedCategory; }
    }
}
