/*
 * Drives the tutorial as a step machine over TutorialStep. Game screens report events through
 * TutorialManager, and each handler acts only when the tutorial is active and the current step
 * matches, then advances with UpdateStep. Advancing pushes the new step to the fade overlay and
 * the tooltip, and may start a hand animation. Highlighted controls are moved into an interactive
 * container for their step and restored by RemoveInteractiveClip. Between steps, the lock sprite
 * and the timer's pause flag limit what the player can do.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialUI : PanelUI {

	TutorialStep _currentStep = TutorialStep.CITY_SELECT;

	TutorialFadeUI fadeUI;
	TutorialTooltipUI tooltipUI;

	Transform interactiveContainer;
	ImageUI lockImage;

	TimerUI gameTimerUI;

	HandAnimationUI handAnimationUI;

	PanUI activePan;

	DoughDishUI doughDish;
	IngredientsContainerUI ingredients;


	private bool _isActive = true;

	protected override ChildrenParseResult OnChildParse (Transform child, int index) {
		if (child.name == "InteractiveContainer") {
			interactiveContainer = child;
			return ChildrenParseResult.CONTINUE;
		} else if (child.name == "LockSprite") {
			lockImage = AddComponent<ImageUI> (child);
			return ChildrenParseResult.CONTINUE;
		} else if (child.name == "HandAnimation") {
			handAnimationUI = AddComponent<HandAnimationUI> (child);
			return ChildrenParseResult.CONTINUE;
		} else if (child.name == "FadeContainer") {
			fadeUI = AddComponent<TutorialFadeUI> (child);
			return ChildrenParseResult.CONTINUE;
		} else if (child.name == "Tooltip") {
			tooltipUI = AddComponent<TutorialTooltipUI> (child);
			return ChildrenParseResult.CONTINUE;
		}
		return base.OnChildParse (child, index);
	}

	protected override void OnInit () {
		base.OnInit ();

		TutorialManager.tutorialUI = this;

		visible = false;
		lockScreen = false;
		tooltipUI.visible = false;
		tooltipUI.OkCallback = TipOkCallback;

		handAnimationUI.visible = false;

		// This is the persisted flag; OnPanBuyed writes false under this key.
		PrefsData.ReadBool(ref _isActive, "activeTutorial");
	}

	public void EnterGamePanel () {
		if (isActive && currentStep == TutorialStep.GAME_ENTER) {
			// Stepping back from GAME_ENTER to CITY_SELECT without UpdateStep rewinds progress, so
			// the next CitySelectOpen highlights the play button again.
			_currentStep = TutorialStep.CITY_SELECT;
			RemoveInteractiveClip ();
		}
	}

	List<InteractiveObjectVo> interactiveList = new List<InteractiveObjectVo> ();

	public void CitySelectOpen (ButtonUI playButton, ShopButtonUI shopButton) {
		if (isActive) {
			if (currentStep == TutorialStep.CITY_SELECT) {
				Open ();
				RemoveInteractiveClip ();
				playButton.highLight = true;
				AddInteractiveClip (playButton);
				UpdateStep ();
			} else {
				// Any other step is handed to ForceOpenShop, which does nothing unless the step is
				// BUY_PAN_OPEN_SHOP.
				ForceOpenShop (shopButton);
			}
		}
	}

	public void OnGameOpen () {
		if (isActive && currentStep == TutorialStep.GAME_ENTER) {
			RemoveInteractiveClip ();
		}
	}

	public void OnGameStart (PanUI pan, TimerUI gameTimerUI) {
		if (isActive && currentStep == TutorialStep.GAME_ENTER) {
			lockScreen = true;
			activePan = pan;
			RemoveInteractiveClip ();
			// The pan becomes the only interactive clip, and the timer stays paused until
			// PanFilledStep resumes it.
			AddInteractiveClip (pan);
			UpdateStep ();
			this.gameTimerUI = gameTimerUI;
			gameTimerUI.pause = true;

		}
	}

	public void PanFilledStep () {
		if (isActive && currentStep == TutorialStep.PAN_FILL) {
			UpdateStep ();
			gameTimerUI.pause = false;
			lockScreen = true;
		}
	}

	/// <summary>
	/// Runs on each pan rotation. At PAN_ROTATE it advances and freezes the pan with the timer
	/// paused, and PanFlipped undoes both. At PAN_SERVE it freezes the pan and pauses the timer
	/// before advancing.
	/// </summary>
	public void PanMakeRotation () {
		if (isActive) {
			if (currentStep == TutorialStep.PAN_ROTATE) {
				UpdateStep ();
				lockImage.visible = false;
				activePan.freeze = true;
				gameTimerUI.pause = true;
			} else if (currentStep == TutorialStep.PAN_SERVE) {
				activePan.freeze = true;
				gameTimerUI.pause = true;
				UpdateStep ();
			}
		}
	}

	public void PanFlipped () {
		if (isActive && currentStep == TutorialStep.PAN_ROTATE_POPUP) {
			UpdateStep ();
			lockImage.visible = true;
			activePan.freeze = false;
			gameTimerUI.pause = false;
		}
	}

	public void OnPanCakeRemoved (SliderUI doughBar) {
		if (isActive && currentStep == TutorialStep.PAN_SERVE_POPUP) {
			UpdateStep ();
			lockImage.visible = false;
			RemoveInteractiveClip ();
			AddInteractiveClip (doughBar);
			handAnimationUI.Play (HandAnimationType.CLICK_DOUGH_BAR);
		}
	}

	public void DoughPanelOpen (IngredientsContainerUI ingredients, DoughDishUI doughDish, ClipUI recipe) {
		if (isActive && currentStep == TutorialStep.DOUGH_OPEN) {
			UpdateStep ();
			RemoveInteractiveClip ();
			// The dish and ingredients are kept for the OK press at DOUGH_INGREDIENTS_POPUP, which
			// makes them interactive; for now only the recipe is interactive.
			this.doughDish = doughDish;
			this.ingredients = ingredients;
			AddInteractiveClip (recipe);
		}
	}

	public void OnDoughMixed () {
		if (isActive && currentStep == TutorialStep.DOUGH_MIXING) {
			UpdateStep ();
			RemoveInteractiveClip ();
		}
	}

	/// <summary>
	/// Runs when the tooltip's OK button is clicked. At PAN_FILL it only closes the tooltip without
	/// advancing. Whatever the step, the lock sprite is hidden afterwards while the tutorial is
	/// active.
	/// </summary>
	private void TipOkCallback () {
		if (isActive) {
			if (currentStep == TutorialStep.WORK_TIME) {
				UpdateStep ();
			} else if (currentStep == TutorialStep.PAN_FILL) {
				tooltipUI.Close ();
			} else if (currentStep == TutorialStep.PAN_SERVE_POPUP) {
				UpdateStep ();
			} else if (currentStep == TutorialStep.DOUGH_INGREDIENTS_POPUP) {
				UpdateStep ();
				RemoveInteractiveClip ();
				AddInteractiveClip (doughDish);
				AddInteractiveClip (ingredients);
				handAnimationUI.Play (HandAnimationType.SWIPE_MILK);
			} else if (currentStep == TutorialStep.DOUGH_COMPLETE) {
				gameTimerUI.pause = false;
				RemoveInteractiveClip ();
				UpdateStep ();
			} else if (currentStep == TutorialStep.BUY_PAN_SHOP_OPENED_POPUP) {
				TutorialCompleted ();
			}

			lockScreen = false;
		}
	}

	public void ForceOpenShop (ShopButtonUI shopBtn) {
		if (isActive && currentStep == TutorialStep.BUY_PAN_OPEN_SHOP) {
			// Raises cash to at least 100 before the shop step; for example, 40 becomes 100 while
			// 250 is left alone.
			if (ClientDataVo.userData.cash < 100) {
				ClientDataVo.userData.cash = 100;
			}
			Open ();
			RemoveInteractiveClip ();
			shopBtn.highLight = true;
			AddInteractiveClip (shopBtn);
			UpdateStep ();
		}
	}

	public void OnShopOpen (ButtonUI buyBtn) {
		if (isActive && currentStep == TutorialStep.BUY_PAN_OPEN_SHOP_POPUP) {
			RemoveInteractiveClip ();
			buyBtn.highLight = true;
			AddInteractiveClip (buyBtn);
			UpdateStep ();
		}
	}

	public void OnPanBuyed () {
		if (isActive && currentStep == TutorialStep.BUY_PAN_SHOP_OPENED) {
			RemoveInteractiveClip ();
			UpdateStep ();
			// The persisted flag is cleared here, but in memory the tutorial stays active until
			// TutorialCompleted runs from the OK press at BUY_PAN_SHOP_OPENED_POPUP.
			PrefsData.Write (false, "activeTutorial");
			PrefsData.Save ();
		}
	}

	private void TutorialCompleted () {
		RemoveInteractiveClip ();
		isActive = false;
		visible = false;
	}

	private void AddInteractiveClip(ClipUI clip) {
		// The InteractiveObjectVo is built before the clip is moved under interactiveContainer, so
		// it sees the clip in its original place.
		interactiveList.Add (new InteractiveObjectVo(clip));
		clip.transform.SetParent (interactiveContainer);
	}

	private void CreateInteractiveClip (ClipUI[] clipArray) {
		for(int i = 0; i < clipArray.Length; i++) {
			AddInteractiveClip (clipArray [i]);
		}
	}

	private void RemoveInteractiveClip () {
		// Clips are restored in reverse order of addition, then the list is emptied so each clip
		// is restored only once.
		for (int i = interactiveList.Count-1; i >= 0; i--) {
			interactiveList [i].RestoreClip ();
		}
		interactiveList.Clear ();
	}

	/// <summary>
	/// With increase true the step moves to the next TutorialStep value, so the handlers depend on
	/// the enum's declaration order. Passing false only re-broadcasts the current step.
	/// </summary>
	private void UpdateStep (bool increase = true) {
		if (increase) {
			this._currentStep += 1;
		}
		Util.DebugLog ("TutorialStep: " + this._currentStep.ToString ());
		fadeUI.step = currentStep;
		tooltipUI.step = currentStep;

		// Entering PAN_FILL or PAN_ROTATE_POPUP shows the pan tap hint; PAN_SERVE_POPUP shows the
		// swipe hint and lifts the lock sprite.
		if (_currentStep == TutorialStep.PAN_FILL || _currentStep == TutorialStep.PAN_ROTATE_POPUP) {
			handAnimationUI.Play (HandAnimationType.CLICK_PAN);
		} else if (_currentStep == TutorialStep.PAN_SERVE_POPUP) {
			handAnimationUI.Play (HandAnimationType.SWIPE_PAN);
			lockScreen = false;
		}
	}

	public TutorialStep currentStep {
		get {
			return _currentStep;
		}
	}

	private bool lockScreen {
		get {
			return lockImage.visible;
		}
		set {
			lockImage.visible = value;
		}
	}

	public bool isActive {
		get {
			return _isActive;
		}
		// Reactivating resets progress to CITY_SELECT; deactivating leaves the step unchanged.
		set {
			_isActive = value;
			if (_isActive) {
				_currentStep = TutorialStep.CITY_SELECT;
			}
		}
	}
}
