/*
 * Top bar holding the profile, back and buy buttons and the cash label, each bound by name in
 * OnChildParse. OnInit shows the current cash and disables the profile and buy buttons. Owners set
 * the back and profile actions through the two callback properties and call UpdateCashValue after
 * cash changes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TopCashPanelUI : ClipUI
{

	private ButtonUI profileBtn;
	private ButtonUI backBtn;
    private ButtonUI buyBtn;

    private LabelUI cashLabel;

	protected override void OnInit()
	{
		base.OnInit();
        // The buy button's action does nothing, and the button is disabled below as well.
        buyBtn.clickCallback = CashBuyAction;
        UpdateCashValue();
        profileBtn.isEnabled = false;
        buyBtn.isEnabled = false;
    }

	protected override ChildrenParseResult OnChildParse(Transform child, int index)
	{
        if (child.name == "BuyBtn")
		{
			buyBtn = AddComponent<ButtonUI>(child);
			return ChildrenParseResult.CONTINUE;
		}
		else if (child.name == "BackBtn")
		{
			backBtn = AddComponent<ButtonUI>(child);
			return ChildrenParseResult.CONTINUE;
		}
		else if (child.name == "ProfileBtn")
		{
			profileBtn = AddComponent<ButtonUI>(child);
			return ChildrenParseResult.CONTINUE;
		}
		else if (child.name == "CashLabel")
		{
			cashLabel = AddComponent<LabelUI>(child);
			return ChildrenParseResult.CONTINUE;
		}
		return base.OnChildParse(child, index);
	}

	/// <summary>
	/// Reads cash from the shared user data each call: 250 shows as "250" followed by the currency
	/// sign.
	/// </summary>
	public void UpdateCashValue()
	{
		cashLabel.labelText = ClientDataVo.userData.cash.ToString() + Locale.currency_sign;
	}

	private void CashBuyAction()
	{
    }

	public override void Localize()
	{
		base.Localize();
	}

	/// <summary>
	/// Stored on the back button itself, so this works only after OnChildParse found "BackBtn".
	/// </summary>
	public Action backButtonCallback
	{
		set {
			backBtn.clickCallback = value;
		}
		get { return backBtn.clickCallback; }

	}

	/// <summary>
	/// Set-only; the action goes straight to the profile button, which OnInit disables.
	/// </summary>
	public Action profileButtonCallback
	{
		set
		{
			profileBtn.clickCallback = value;
		}
	}



}
