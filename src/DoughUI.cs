/*
 * Hosts the dough panel and the button that opens it, and passes the panel's open, close, reset
 * and cost through to outside code. Every frame it shows the fill button only while dough is at or
 * below 30 percent of the maximum and the panel is hidden.
 */
using UnityEngine;
using System;

public class DoughUI : ClipUI
{
	private DoughPanelUI doughPanel;
	private ButtonUI fillButton;

	protected override void OnInit()
	{
		base.OnInit();
		visible = true;
		doughPanel.visible = false;
	}

	protected override ChildrenParseResult OnChildParse(Transform child, int index)
	{
		if (child.name == "DoughPanel")
			{
				doughPanel = AddComponent<DoughPanelUI> (child);
				return ChildrenParseResult.CONTINUE;
			}
		else if (child.name == "FillButton")
			{
				fillButton = AddComponent<ButtonUI> (child);
				return ChildrenParseResult.CONTINUE;
			}
		else
			{
				return base.OnChildParse(child, index);
			}
	}

	protected override void OnUpdate ()
	{
		base.OnUpdate ();
		CheckFillButton ();
	}

	private void CheckFillButton()
	{
		// The float cast keeps the division from truncating to zero. With a maximum of 100, dough
		// of 30 shows the button and 31 hides it.
		if (ClientDataVo.userData.dough / (float)UserDataVo.DOUGH_MAX <= 0.3f) {
			if (doughPanel.visible) {
				if (fillButton.visible) fillButton.visible = false;
			}
			else {
				if (!fillButton.visible) fillButton.visible = true;
			}
		}
		else {
			if (fillButton.visible) fillButton.visible = false;
		}
	}

	public void OpenDoughPanel()
	{
		doughPanel.Open();
	}

	public void CloseDoughPanel()
	{
		doughPanel.Close();
	}

	public void StartGame()
	{
		doughPanel.ResetGame ();
	}

	public Action doughPanelCloseCallback
	{
		set
		{
			doughPanel.closePanelCallback = value;
		}
	}

	/// <summary>
	/// The open callback goes to the fill button, so it runs when the player clicks that button.
	/// </summary>
	public Action doughPanelOpenCallback
	{
		set
		{
			fillButton.clickCallback = value;
		}
	}

	public bool isDoughPanelVisible
	{
		get
		{
			return doughPanel.visible;
		}
	}

	public int ingredientsCost
	{
		get
		{
			return doughPanel.ingredientsCost;
		}
	}

	public void GameInited()
	{
		doughPanel.GameInited ();
	}
}
