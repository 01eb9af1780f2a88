/*
 * Panel with a title, a text and one OK button, each taken from a child found by name. Pressing OK
 * closes the panel and then runs the optional callback.
 */
using System;
using UnityEngine;

public class Alert1ButtonUI : PanelUI
{
	private ButtonUI okButton;

	private LabelUI titleLabel;

	private LabelUI textLabel;

	private Action _okCallback;

	protected override void OnInit()
	{
		base.OnInit();
		// okButton is set only by OnChildParse, so the OkBtn child must be parsed before this
		// runs. The panel starts hidden.
		okButton.clickCallback = OnOkClicked;
		visible = false;
	}

	protected override ChildrenParseResult OnChildParse(Transform child, int index)
	{
		switch (child.name)
		{
			case "OkBtn":
				okButton = ClipUI.AddComponent<ButtonUI>(child);
				return ChildrenParseResult.CONTINUE;
			case "TitleLabel":
				titleLabel = ClipUI.AddComponent<LabelUI>(child);
				return ChildrenParseResult.CONTINUE;
			case "TextLabel":
				textLabel = ClipUI.AddComponent<LabelUI>(child);
				return ChildrenParseResult.CONTINUE;
			default:
				return base.OnChildParse(child, index);
		}
	}

	public string title {
		get {
			return titleLabel.labelText;
		}
		set {
			titleLabel.labelText = value;
		}
	}

	public string text {
		get {
			return textLabel.labelText;
		}
		set {
			textLabel.labelText = value;
		}
	}
    
    public string okBtnLabel {
        get {
            return okButton.label;
        }
		set {
            okButton.label = value;
		}
	}

	public void OnOkClicked()
	{
		// Closing before the callback lets the callback open a new alert on this same panel
		// without it being closed straight afterwards.
		Close();

		if (_okCallback != null)
		{
			_okCallback();
		}
	}

	public Action okCallback {
		// The callback is kept until it is replaced. Alert.Show1Button always replaces it, even
		// with null.
		set {
			_okCallback = value;
		}
	}
}
