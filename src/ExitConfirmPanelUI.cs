/*
 * Asks the player to confirm leaving the game. OK runs okCallback if one is set, while the close
 * button or the Escape key closes the panel. While open, the panel is registered with PanelManager
 * as PANEL_EXIT, so exitOpened reports it.
 */
using UnityEngine;
using System;

public class ExitConfirmPanelUI : PanelUI
{
	private LabelUI titleLabel;
	private LabelUI textLabel;
	private ButtonUI okButton;

	public Action okCallback;


	protected override void OnInit()
	{
		base.OnInit();
		// Wiring the button here requires OkBtn to have been parsed before OnInit runs.
		okButton.clickCallback = OnOkClicked;
		visible = false;
	}

	protected override ChildrenParseResult OnChildParse(Transform child, int index)
	{
		if (child.name == "OkBtn")
		{
			okButton = AddComponent<ButtonUI>(child);
			return ChildrenParseResult.CONTINUE;
		}
		else if (child.name == "TitleLabel")
		{
			titleLabel = AddComponent<LabelUI>(child);
			return ChildrenParseResult.CONTINUE;
		}
		else if (child.name == "TextLabel")
		{
			textLabel = AddComponent<LabelUI>(child);
			return ChildrenParseResult.CONTINUE;
		}
		else
		{
			return base.OnChildParse(child, index);
		}
	}

	protected override void OnUpdate()
	{
		base.OnUpdate();
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Close();
		}
	}

	protected override void OnOpen()
	{
		base.OnOpen();
		PanelManager.OpenPanel (PanelTypes.PANEL_EXIT);
	}

	protected override void OnClose()
	{
		base.OnClose();

		PanelManager.ClosePanel (PanelTypes.PANEL_EXIT);
	}

	public override void Localize()
	{
		base.Localize ();
		titleLabel.labelText = Locale.exit_panel_title;
		textLabel.labelText = Locale.exit_panel_text;
		okButton.label = Locale.confirm_button_ok;
		// closeButton comes from the PanelUI base; here it carries the cancel caption.
		closeButton.label = Locale.confirm_button_cancel;
	}

	private void OnOkClicked()
	{
		if (okCallback != null) okCallback.Invoke();
	}
}
