/*
 * Static facade that lets game screens report events to the single registered TutorialUI without
 * holding a reference to it. Each event method forwards to the matching TutorialUI handler only
 * when one is registered, and otherwise does nothing. TutorialUI itself then decides whether the
 * event matches its current step. Registration goes through the tutorialUI property, which
 * TutorialUI sets during its own initialization.
 */
using UnityEngine;

public class TutorialManager {

	private static TutorialUI _tutorialUI;

	public static void OnEnterGamePanel () {
		if (tutorialUI != null) {
			tutorialUI.EnterGamePanel ();
		}
	}

	public static void OnCitySelectOpen (ButtonUI playButton, ShopButtonUI shopButton) {
		if (tutorialUI != null) {
			tutorialUI.CitySelectOpen (playButton, shopButton);
		}
	}

	public static void OnGameOpen () {
		if (tutorialUI != null) {
			tutorialUI.OnGameOpen ();
		}
	}

	public static void OnGameStart (PanUI pan, TimerUI gameTimerUI) {
		if (tutorialUI != null) {
			tutorialUI.OnGameStart (pan, gameTimerUI);
		}
	}

	public static void OnPanFilled () {
		if (tutorialUI != null) {
			tutorialUI.PanFilledStep ();
		}
	}

	public static void OnPanMakeRotation () {
		if (tutorialUI != null) {
			tutorialUI.PanMakeRotation ();
		}
	}

	public static void OnPanFlipped () {
		if (tutorialUI != null) {
			tutorialUI.PanFlipped ();
		}
	}

	public static void OnPanCakeRemoved (SliderUI doughBar) {
		if (tutorialUI != null) {
			tutorialUI.OnPanCakeRemoved (doughBar);
		}
	}

	public static void OnDoughPanelOpen (IngredientsContainerUI ingredients, DoughDishUI doughDish, ClipUI recipe) {
		if (tutorialUI != null) {
			tutorialUI.DoughPanelOpen (ingredients, doughDish, recipe);
		}
	}

	public static void OnDoughMixed () {
		if (tutorialUI != null) {
			tutorialUI.OnDoughMixed ();
		}
	}

	/// <summary>
	/// This overload takes only the shop button and, like OnEndPanelAppearOpen, goes straight to
	/// ForceOpenShop, which acts only at the BUY_PAN_OPEN_SHOP step.
	/// </summary>
	public static void OnCitySelectOpen (ShopButtonUI shopBtn) {
		if (tutorialUI != null) {
			tutorialUI.ForceOpenShop (shopBtn);
		}
	}

	public static void OnEndPanelAppearOpen (ShopButtonUI shopBtn) {
		if (tutorialUI != null) {
			tutorialUI.ForceOpenShop (shopBtn);
		}
	}

	public static void OnShopOpen (ButtonUI buyBtn) {
		if (tutorialUI != null) {
			tutorialUI.OnShopOpen (buyBtn);
		}
	}

	public static void OnPanBuyed () {
		if (tutorialUI != null) {
			tutorialUI.OnPanBuyed ();
		}
	}

	public static void OnPanBoughtOpen () {
		
	}

	public static TutorialUI tutorialUI {
		get {
			return _tutorialUI;
		}
		set {
			_tutorialUI = value;
		}
	}

	/// <summary>
	/// True only when a tutorial is registered, active and sitting exactly on the given step; if
	/// any of the three fails, the result is false.
	/// </summary>
	public static bool IsPendingStep (TutorialStep step) {
		if (tutorialUI != null && tutorialUI.isActive && tutorialUI.currentStep == step) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// With no tutorial registered this reports CITY_SELECT, the same step a new TutorialUI starts
	/// from.
	/// </summary>
	public static TutorialStep currentStep {
		get {
			if (tutorialUI != null) {
				return tutorialUI.currentStep;
			}
			return TutorialStep.CITY_SELECT;
		}
	}

	public static bool isActive {
		get {
			if (_tutorialUI == null) {
				return false;
			}
			return _tutorialUI.isActive;
		}
		set {
			_tutorialUI.isActive = value;
		}
	}
}
