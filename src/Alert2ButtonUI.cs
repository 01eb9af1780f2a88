/*
 * Two-button alert that adds a cancel button and an Escape-key shortcut to the one-button panel.
 * Cancel closes the panel and then runs its own optional callback.
 */
using System;
using UnityEngine;

public class Alert2ButtonUI : Alert1ButtonUI
{
    private ButtonUI cancelButton;

    private Action _cancelCallback;

    protected override void OnInit()
    {
        // Base init wires OK and hides the panel first. CancelBtn must already be parsed by then.
        base.OnInit();

        cancelButton.clickCallback = OnCancelClicked;
    }

    protected override ChildrenParseResult OnChildParse(Transform child, int index)
    {
        switch (child.name)
        {
            case "CancelBtn":
                cancelButton = ClipUI.AddComponent<ButtonUI>(child);
                return ChildrenParseResult.CONTINUE;
            default:
                // Other names fall through to the one-button parser, which picks up OkBtn,
                // TitleLabel and TextLabel.
                return base.OnChildParse(child, index);
        }
    }

	protected override void OnUpdate(){
        base.OnUpdate();
        // Escape acts exactly like the cancel button, callback included.
        if(Input.GetKeyDown(KeyCode.Escape)){
			OnCancelClicked();
		}
	}

	public string cancelBtnLabel {
		get {
			return cancelButton.label;
		}
		set {
			cancelButton.label = value;
		}
	}

    private void OnCancelClicked()
    {
        Close();

        if (_cancelCallback != null)
        {
            _cancelCallback();
        }
    }

    public Action cancelCallback {
        set {
            _cancelCallback = value;
        }
    }
}
