/*
 * Presents the screen shown before a game: cash bar, city image, current quest, and buttons to
 * start, open the shop or leave. Children are bound by name while parsing, some by walking the
 * CityInfo and QuestInfo groups, and OnInit then wires the shop-close and exit actions. Each open
 * and each shop close refresh the shop button, cash and city image. UpdateQuest switches between
 * the active and inactive quest views.
 */
using UnityEngine;
using System;

public class NewGamePanelUI : PanelUI
{	
	private TopCashPanelUI cashPanelUI;
	private IndexImageListUI cityImage;
	private ActiveQuestUI activeQuestUI;
	private InactiveQuestUI inactiveQuestUI;
	private ButtonUI startBtn;
	private ShopButtonUI shopBtn;
	private ButtonUI menuBtn;

	protected override void OnInit()
	{
		base.OnInit();
		visible = false;
		// Closing the shop reruns UpdateValues, so the cash and city shown stay current.
		shopBtn.shopCloseCallback = UpdateValues;
		// The top bar's back button and the menu button both call Alert.ShowGameExitAlert.
		cashPanelUI.backButtonCallback = Alert.ShowGameExitAlert;
		menuBtn.clickCallback = Alert.ShowGameExitAlert;
	}

	protected override ChildrenParseResult OnChildParse(Transform child, int index)
	{
		switch (child.name)
		{
		case "StartBtn":
			startBtn = AddComponent<ButtonUI> (child);
			return ChildrenParseResult.CONTINUE;
		case "ShopBtn":
			shopBtn = AddComponent<ShopButtonUI> (child);
			return ChildrenParseResult.CONTINUE;
		case "MenuBtn":
			menuBtn = AddComponent<ButtonUI> (child);
			return ChildrenParseResult.CONTINUE;
		case "TopPanel":
			cashPanelUI = AddComponent<TopCashPanelUI>(child);
			return ChildrenParseResult.CONTINUE;
		case "CityInfo":
			ParseChildrens(child, GetCityComponents);
			return ChildrenParseResult.CONTINUE;
		case "QuestInfo":
			ParseChildrens(child, GetQuestComponents);
			return ChildrenParseResult.CONTINUE;
		default:
			return base.OnChildParse(child, index);
		}
	}

	private void GetQuestComponents(Transform child) {
		switch (child.name)
		{
		case "Active":
			activeQuestUI = AddComponent<ActiveQuestUI> (child);
			break;
		case "Inactive":
			inactiveQuestUI = AddComponent<InactiveQuestUI> (child);
			break;
		}
	}

	private void GetCityComponents(Transform child) {
		switch (child.name)
		{
		case "CityImage":
			cityImage = AddComponent<IndexImageListUI> (child);
			break;
		}
	}

	private void OnShopClicked()
	{

	}
	
	public override void Localize()
	{
		base.Localize ();
		shopBtn.label = Locale.city_panel_shop_btn_label;
		startBtn.label = Locale.end_game_panel_start_btn_label;
		menuBtn.label = Locale.pause_panel_exit_label;
	}

	protected override void OnOpen()
	{
		base.OnOpen();
		TutorialManager.OnEndPanelAppearOpen (shopBtn);
		UpdateValues ();
		CommonUI.ShowBanner ();
	}

	private void UpdateValues() {
		shopBtn.UpdateShopButton();
		cashPanelUI.UpdateCashValue ();
		cityImage.Show (ClientDataVo.userData.city.id);
	}

	protected override void OnClose()
	{
		base.OnClose();
		
		// Closing removes PANEL_END_GAME from PanelManager and hides the banner shown on open.
		PanelManager.ClosePanel (PanelTypes.PANEL_END_GAME);
		CommonUI.HideBanner ();
	}

	public Action playBtnCallback
	{
		set
		{
			startBtn.clickCallback = value;
		}
	}

	/// <summary>
	/// A null quest hides the active view and shows the inactive one. Otherwise the quest's data is
	/// filled in before the active view is shown.
	/// </summary>
	public void UpdateQuest(QuestDataVo quest)
	{
		if (quest == null)
		{
			activeQuestUI.visible = false;
			inactiveQuestUI.visible = true;
		}
		else
		{
			activeQuestUI.UpdateQuest (quest);
			activeQuestUI.visible = true;
			inactiveQuestUI.visible = false;
		}
	}
}
