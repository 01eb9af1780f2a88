/*
 * Wraps a Unity Toggle as a labelled control with optional selected, unselected, disabled and
 * background images found among its children. The Unity toggle's value-change event drives
 * OnValueChanged. That method redraws the images, passes the new value to valueChangeCallback and
 * plays a click sound. isEnabled is copied into the Unity component's enabled flag and also
 * triggers a redraw.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleUI : LabelUI {

    private Toggle guiToggle;
    protected ImageUI selectedUI;
    protected ImageUI unSelectedUI;
    protected ImageUI disabledUI;
    protected ImageUI background;
    public System.Action<bool> valueChangeCallback;

    protected bool _isEnabled;

	public ToggleUI () {
	}

    protected override void OnInit() {
        base.OnInit();
        guiToggle = GetComponent<Toggle>();
        // Unity's isOn setter invokes onValueChanged whenever the value changes. Values set from
        // code therefore also run the callback and the sound.
        guiToggle.onValueChanged.AddListener(value => { OnValueChanged(value); });
        // The initial enabled state is taken from the component, so the first redraw matches it.
        isEnabled = guiToggle.enabled;
    }

    protected override ChildrenParseResult OnChildParse(Transform child, int index) {
        switch (child.name) {
            case "Selected":
                selectedUI = ClipUI.AddComponent<ImageUI>(child);
                return ChildrenParseResult.CONTINUE;
            case "UnSelected":
                unSelectedUI = ClipUI.AddComponent<ImageUI>(child);
                return ChildrenParseResult.CONTINUE;
            case "Disabled":
                disabledUI = ClipUI.AddComponent<ImageUI>(child);
                return ChildrenParseResult.CONTINUE;
            case "Background":
                background = ClipUI.AddComponent<ImageUI>(child);
                return ChildrenParseResult.CONTINUE;
        }
        return base.OnChildParse(child, index);
    }
        
    void UpdateImage(bool newVal) {
        // The disabled image replaces both state images only if it exists. Without it, a disabled
        // toggle still shows selected or unselected.
        if (!_isEnabled && disabledUI != null) {
            disabledUI.visible = true;
            if (selectedUI != null)
                selectedUI.visible = false;
            if (unSelectedUI != null)
                unSelectedUI.visible = false;
        } else {
            if (selectedUI != null)
                selectedUI.visible = newVal;
            if (unSelectedUI != null)
                unSelectedUI.visible = !newVal;
            if (disabledUI != null)
                disabledUI.visible = false;
        }
    }

    protected virtual void OnValueChanged(bool newVal) {
        UpdateImage(newVal);
        if (valueChangeCallback != null)
            valueChangeCallback(newVal);
        AudioManager.PlaySound(SoundType.BUTTON_CLICK, false);
    }

	#region getters & setters

	public bool value { 
        get { return guiToggle.isOn; } 
        set { guiToggle.isOn = value; }
    }

    public virtual bool isEnabled {
        get { return _isEnabled; }
        set {
            _isEnabled = value;
            guiToggle.enabled = value;
            // Redraws with the current isOn value without firing any callback.
            UpdateImage(guiToggle.isOn);
        }
    }

	#endregion
	}
