/*
 * Tutorial tooltip panel that, on each step assignment, hides itself, picks one of three fixed
 * vertical positions and decides whether an OK button shows, then reopens. On opening it plays the
 * tooltip sound and shows the layout group for the step, with its locale text chosen by index. The
 * OK button's click action is supplied from outside through OkCallback. The button's visibility
 * also serves as the lockScreen flag.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TutorialTooltipUI : PanelUI {

	Vector3 topPos;
	Vector3 middlePos;
	Vector3 bottomPos;

	ButtonUI okButton;
	LabelUI tipLabel;

	List<TooltipLayoutUI> layouts;

	TutorialStep _step;

	protected override void OnInit () {
		base.OnInit ();
		// Only y differs between the three anchors; the step setter copies one of them into
		// transform.localPosition.
		topPos.y = 482;
		middlePos.y = -67;
		bottomPos.y = -295;

		topPos.x = middlePos.x = bottomPos.x = -3f; 
		topPos.z = middlePos.z = bottomPos.z = 0f;
	}

	protected override ChildrenParseResult OnChildParse (Transform child, int index) {
		if (child.name == "OkButton") {
			okButton = AddComponent<ButtonUI> (child);
			return ChildrenParseResult.CONTINUE;
		}
		if (child.name == "TipTitle") {
			tipLabel = AddComponent<LabelUI> (child);
			return ChildrenParseResult.CONTINUE;
		}
		// Every child of the Layout node becomes a TooltipLayoutUI and starts hidden until
		// SetLayout selects one by its layoutIndex.
		if (child.name == "Layout") {
			layouts = new List<TooltipLayoutUI>();
			for (int i = 0; i < child.childCount; i++) {
				TooltipLayoutUI layout = AddComponent<TooltipLayoutUI> (child.GetChild (i));
				layouts.Add (layout);
				layout.visible = false;
			}
			return ChildrenParseResult.CONTINUE;
		}
		return base.OnChildParse (child, index);
	}

	public override void Localize () {
		base.Localize ();
		okButton.label = Locale.tutorial_btn_ok_label;
		tipLabel.labelText = Locale.tutorial_tooltip_label;
	}

	protected override void OnOpen () {
		base.OnOpen ();
		AudioManager.PlaySound (SoundType.TUTORIAL_TOOLTIP);
		SetLayout ();
	}

	public TutorialStep step {
		set {
			// The tooltip is hidden first so that a step with no case leaves it closed. _step is
			// stored before Open so that SetLayout, run from OnOpen, sees the new step.
			visible = false;
			okButton.visible = false;
			this._step = value;
			switch (value) {
				// The OK button is made visible only for WORK_TIME, DOUGH_INGREDIENTS_POPUP,
				// DOUGH_COMPLETE and BUY_PAN_SHOP_OPENED_POPUP.
				case TutorialStep.WORK_TIME:
					transform.localPosition = middlePos;
					okButton.visible = true;
					Open ();
					break;
				case TutorialStep.PAN_FILL:
				case TutorialStep.PAN_ROTATE_POPUP:
				case TutorialStep.PAN_SERVE_POPUP:
					transform.localPosition = topPos;
					Open ();
					break;
				case TutorialStep.DOUGH_INGREDIENTS_POPUP:
					okButton.visible = true;
					transform.localPosition = bottomPos;
					Open ();
					break;
				case TutorialStep.DOUGH_OPEN:
					transform.localPosition = middlePos;
					Open ();
					break;
				case TutorialStep.DOUGH_COMPLETE:
					transform.localPosition = middlePos;
					okButton.visible = true;
					Open ();
					break;
				case TutorialStep.BUY_PAN_OPEN_SHOP_POPUP:
					transform.localPosition = topPos;
					Open ();
					break;
				case TutorialStep.BUY_PAN_SHOP_OPENED_POPUP:
					transform.localPosition = middlePos;
					okButton.visible = true;
					Open ();
					break;
			}
		}
	}

	public Action OkCallback {
		set {
			okButton.clickCallback = value;
		}
	}

	/// <summary>
	/// Reports true exactly when the OK button is showing, that is, for the steps that display one.
	/// </summary>
	public bool lockScreen {
		get {
			return okButton.visible;
		}
	}

	/// <summary>
	/// Steps from PAN_SERVE_POPUP onward share layout 4 and differ only in locale text; a step with no
	/// case gets index 0 for both.
	/// </summary>
	private void SetLayout () {
		int layoutIndex = 0;
		int localeIndex = 0;
		switch (_step) {
			case TutorialStep.WORK_TIME:
				layoutIndex = 1;
				localeIndex = 1;
				break;
			case TutorialStep.PAN_FILL:
				layoutIndex = 2;
				localeIndex = 2; 
				break;
			case TutorialStep.PAN_ROTATE_POPUP:
				layoutIndex = 3;
				localeIndex = 3;
				break;
			case TutorialStep.PAN_SERVE_POPUP:
				layoutIndex = 4;
				localeIndex = 4;
				break;
			case TutorialStep.DOUGH_OPEN:
				layoutIndex = 4;
				localeIndex = 5;
				break;
			case TutorialStep.DOUGH_INGREDIENTS_POPUP:
				layoutIndex = 4;
				localeIndex = 6;
				break;
			case TutorialStep.DOUGH_COMPLETE:
				layoutIndex = 4;
				localeIndex = 7;
				break;
			case TutorialStep.BUY_PAN_OPEN_SHOP_POPUP:
				layoutIndex = 4;
				localeIndex = 8;
				break;
			case TutorialStep.BUY_PAN_SHOP_OPENED_POPUP:
				layoutIndex = 4;
				localeIndex = 9;
				break;
		}
		// The layout whose layoutIndex matches receives the locale index and every other one is
		// hidden; for example, DOUGH_OPEN selects layout 4 with locale 5.
		for (int i = 0; i < layouts.Count; i++) {
			if (layouts [i].layoutIndex == layoutIndex) {
				layouts [i].localeIndex = localeIndex;
			} else {
				layouts [i].visible = false;
			}
		}
	}
}
