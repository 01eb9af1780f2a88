/*
 * Shows the end-of-game screen: the current city's name and image, the next day number, cash, and
 * buttons to start, open the shop or exit. Child controls are found by their object name while
 * children are parsed, and callbacks are wired in OnInit. OnInit reads shopBtn, cashPanelUI and
 * menuBtn, so those children must already have been parsed or it throws. Displayed values come
 * from ClientDataVo.userData and are refreshed each time the panel opens and each time the shop
 * closes.
 */
using UnityEngine;

public class EndGamePanelUI : PanelUI
{
    private TopCashPanelUI cashPanelUI;
    private IndexImageListUI cityImage;
    private LabelUI cityLabel;
    private LabelUI dayLabel;
    private ButtonUI startBtn;
    private ShopButtonUI shopBtn;
    private ButtonUI menuBtn;

    public EndGamePanelUI()
    {
    }

    protected override void OnInit()
    {
        base.OnInit();
        visible = false;
        // Closing the shop reruns UpdateValues, so the panel shows current values afterwards.
        shopBtn.shopCloseCallback=UpdateValues;
        // The top panel's back button and the menu button both open the same exit alert.
        cashPanelUI.backButtonCallback=Alert.ShowGameExitAlert;
        menuBtn.clickCallback=Alert.ShowGameExitAlert;
    }


    /// <summary>
    /// Each matched name gets its component attached and parsing continues. CityInfo's own children
    /// are handled by GetCityComponents instead. Any other name falls through to the base handling.
    /// </summary>
    protected override ChildrenParseResult OnChildParse(Transform child, int index)
    {
        switch (child.name)
        {
            case "StartBtn":
                startBtn = ClipUI.AddComponent<ButtonUI>(child);
                return ChildrenParseResult.CONTINUE;
            case "ShopBtn":
                shopBtn = ClipUI.AddComponent<ShopButtonUI>(child);
                return ChildrenParseResult.CONTINUE;
            case "MenuBtn":
                menuBtn = ClipUI.AddComponent<ButtonUI>(child);
                return ChildrenParseResult.CONTINUE;
            case "TopPanel":
                cashPanelUI = ClipUI.AddComponent<TopCashPanelUI>(child);
                return ChildrenParseResult.CONTINUE;
            case "CityInfo":
                ParseChildrens(child, GetCityComponents);
                return ChildrenParseResult.CONTINUE;
            default:
                return base.OnChildParse(child, index);
        }
    }

    /// <summary>
    /// Names not listed here are skipped, and the field stays null. UpdateValues reads all three
    /// fields, so CityInfo must contain each of them.
    /// </summary>
    private void GetCityComponents(Transform child)
    {
        switch (child.name)
        {
            case "CityImage":
                cityImage = ClipUI.AddComponent<IndexImageListUI>(child);
                break;
            case "CityLabel":
                cityLabel = ClipUI.AddComponent<LabelUI>(child);
                break;
            case "DayLabel":
                dayLabel = ClipUI.AddComponent<LabelUI>(child);
                break;

        }
    }


    public override void Localize()
    {
        base.Localize();
        shopBtn.label = Locale.city_panel_shop_btn_label;
        startBtn.label = Locale.end_game_panel_start_btn_label;
        menuBtn.label = Locale.pause_panel_exit_label;

    }

    /// <summary>
    /// The tutorial hook receives shopBtn before the values are refreshed. The banner shown here is
    /// hidden again in OnClose.
    /// </summary>
    protected override void OnOpen()
    {
        base.OnOpen();
        TutorialManager.OnEndPanelAppearOpen(shopBtn);
        UpdateValues();
        CommonUI.ShowBanner();
    }

    private void UpdateValues()
    {
        shopBtn.UpdateShopButton();
        cashPanelUI.UpdateCashValue();
        cityLabel.labelText = ClientDataVo.userData.city.name;
        // The label shows the coming day, so with totalDays at 4 the "@1" placeholder becomes "5".
        dayLabel.labelText = Locale.new_day_label.Replace("@1", (ClientDataVo.userData.totalDays + 1).ToString());
        // The image is chosen by the city id, not by its name.
        cityImage.Show(ClientDataVo.userData.city.id);
    }

	protected override void OnClose () {
		base.OnClose ();
		// PanelManager is told that PANEL_END_GAME closed.
		PanelManager.ClosePanel (PanelTypes.PANEL_END_GAME);
		CommonUI.HideBanner ();
	}

    /// <summary>
    /// This property can only be set. Setting it routes start-button clicks to the given action, so
    /// startBtn must already be parsed.
    /// </summary>
    public System.Action playBtnCallback
    {
        set { startBtn.clickCallback = value; }
    }
}
