/*
 * End-of-day panel listing pancake sales by quality, trashed items, ingredient and penalty costs,
 * profit and a day result. UpdateStats fills every row from a GameStatsVo and sends the profit to
 * analytics. Opening registers the end-game panel with PanelManager and plays the day-ends sound,
 * and closing unregisters it. The OK button closes the panel, and okCallback lets the owner run
 * code on close. Labels inside StatsContainer are found through a second parse callback.
 */
using System;
using UnityEngine;

public class StatsPanelUI : PanelUI
{

	//Stats:
	private Value2LabelUI perfectLabel;
	private Value2LabelUI goodLabel;
	private Value2LabelUI normalLabel;
	private Value2LabelUI badLabel;
	private Value2LabelUI terribleLabel;
	private Value2LabelUI trashedLabel;
	private Value2LabelUI ingredientsLabel;
	private Value2LabelUI penaltyLabel;
	private ValueLabelUI profitLabel;
	private DayResultUI dayResultUI;

	private ButtonUI okBtn;

	protected override void OnInit()
	{
		base.OnInit();
		visible = false;

		// OK only closes the panel; anything else on dismissal is hooked through okCallback.
		okBtn.clickCallback = Close;

	}

	protected override ChildrenParseResult OnChildParse(Transform child, int index)
	{
		switch(child.name)
		{
		case "OkBtn": okBtn = ClipUI.AddComponent<ButtonUI>(child);break;
		case "DayResult": dayResultUI = ClipUI.AddComponent<DayResultUI>(child);break;
		case "StatsContainer": 
			// The container's children are walked with ParseStatsLabels instead of this method, so
			// they are matched only against the stat label names.
			ParseChildrens(child, ParseStatsLabels);
			break;
		case "ProfitValueLabel": profitLabel = ClipUI.AddComponent<ValueLabelUI>(child);break;
		default:return base.OnChildParse(child, index);
		}
		return ChildrenParseResult.CONTINUE;
	}

	/// <summary>
	/// Children with other names are skipped; the switch has no default, so they get no component.
	/// </summary>
	private void ParseStatsLabels(Transform child)
	{
		switch (child.name)
		{
            case "PerfectValue2Label": perfectLabel = ClipUI.AddComponent<Value2LabelUI>(child); break;
            case "GoodValue2Label": goodLabel = ClipUI.AddComponent<Value2LabelUI>(child); break;
            case "NormalValue2Label": normalLabel = ClipUI.AddComponent<Value2LabelUI>(child); break;
            case "BadValue2Label": badLabel = ClipUI.AddComponent<Value2LabelUI>(child); break;
            case "TerribleValue2Label": terribleLabel = ClipUI.AddComponent<Value2LabelUI>(child); break;
            case "TrashedValue2Label": trashedLabel = ClipUI.AddComponent<Value2LabelUI>(child); break;
            case "IngredientsValue2Label": ingredientsLabel = ClipUI.AddComponent<Value2LabelUI>(child); break;
		    case "PenaltyValue2Label": penaltyLabel = ClipUI.AddComponent<Value2LabelUI>(child); break;
		}
	}

	private void OnShopClicked()
	{
        
	}

	public override void Localize()
	{
		base.Localize();

        perfectLabel.labelText = Locale.end_game_panel_perfect_label;
        goodLabel.labelText = Locale.end_game_panel_good_label;
        normalLabel.labelText = Locale.end_game_panel_normal_label;
        badLabel.labelText = Locale.end_game_panel_bad_label;
        terribleLabel.labelText = Locale.end_game_panel_terrible_label;
        trashedLabel.labelText = Locale.end_game_panel_trashed_label;
        penaltyLabel.labelText = Locale.end_game_panel_penalty_label;
        ingredientsLabel.labelText = Locale.end_game_panel_ingrediendts_label;
        profitLabel.labelText = Locale.end_game_panel_profit_label;
	}

    protected override void OnOpen()
    {
        base.OnOpen();
        // Registration here is paired with the ClosePanel call in OnClose.
        PanelManager.OpenPanel(PanelTypes.PANEL_END_GAME);
        AudioManager.PlaySound(SoundType.DAY_ENDS);
    }

    protected override void OnClose()
    {
        base.OnClose();
        PanelManager.ClosePanel(PanelTypes.PANEL_END_GAME);
    }

	public void UpdateStats(GameStatsVo stats)
	{

		// Each row shows "xN" only for a nonzero count and leaves the multiplier blank at zero,
		// while the amount with the currency sign is always set.
		if (stats.perfectCount > 0) perfectLabel.label2Value = "x" + stats.perfectCount.ToString();
		else perfectLabel.label2Value = string.Empty;
		perfectLabel.labelValue = stats.perfectPrice.ToString() + Locale.currency_sign;

		if (stats.goodCount > 0) goodLabel.label2Value = "x" + stats.goodCount.ToString();
		else goodLabel.label2Value = string.Empty;
		goodLabel.labelValue = stats.goodPrice.ToString() + Locale.currency_sign;

		if (stats.normalCount > 0) normalLabel.label2Value = "x" + stats.normalCount.ToString();
		else normalLabel.label2Value = string.Empty;
		normalLabel.labelValue = stats.normalPrice.ToString() + Locale.currency_sign;

		if (stats.badCount > 0) badLabel.label2Value = "x" + stats.badCount.ToString();
		else badLabel.label2Value = string.Empty;
		badLabel.labelValue = stats.badPrice.ToString() + Locale.currency_sign;

		if (stats.terribleCount > 0) terribleLabel.label2Value = "x" + stats.terribleCount.ToString();
		else terribleLabel.label2Value = string.Empty;
		terribleLabel.labelValue = stats.terriblePrice.ToString() + Locale.currency_sign;


		if (stats.trashedCount > 0) trashedLabel.label2Value = "x" + stats.trashedCount.ToString();
		else trashedLabel.label2Value = string.Empty;
		trashedLabel.labelValue = stats.trashedPrice.ToString() + Locale.currency_sign;


		// The multiplier is derived as cost over dough price times active pans; for example, cost
		// 60 with dough price 5 and 4 pans gives "x3".
		if (stats.ingredientsCost > 0)
			ingredientsLabel.label2Value = "x" + 
				(stats.ingredientsCost / (ClientDataVo.userData.city.doughPrice * ClientDataVo.userData.activePans)).ToString();
		else ingredientsLabel.label2Value = string.Empty;
		// Costs are shown negated, so an ingredient cost of 60 reads "-60" followed by the
		// currency sign.
		ingredientsLabel.labelValue = (-stats.ingredientsCost).ToString() + Locale.currency_sign;

		if (stats.penaltyCount > 0)
			penaltyLabel.label2Value = "x" + stats.penaltyCount.ToString();
		else penaltyLabel.label2Value = string.Empty;
		penaltyLabel.labelValue = (-stats.penaltyCost).ToString() + Locale.currency_sign;

        profitLabel.labelValue = stats.profit.ToString() + Locale.currency_sign;

		// Passes a percentage: statsVal 30 over a pan count of 40 gives 75.
		dayResultUI.UpdateStatus(stats.statsVal * 100f / stats.statsPanCount);
        // Analytics gets a "Day"/"Complete" event carrying the day's profit as its value.
        SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Day", "Complete", "profit", stats.profit);
	}


	/// <summary>
	/// Write-only; stores the action in the base panel's closePanelCallback.
	/// </summary>
	public Action okCallback
	{
		set {closePanelCallback = value;}
	}


}
