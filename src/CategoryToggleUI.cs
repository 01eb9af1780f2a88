/*
 * Shows a toggle for one item category, taken from the number after the first underscore in its
 * object name. The background and unselected images are hidden only while the toggle is both
 * enabled and on, and shown otherwise. The images are refreshed after init, after every value
 * change and whenever the enabled state is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class CategoryToggleUI : ToggleUI {

    private ItemCategory _category;

	public CategoryToggleUI () {
        
	}

    protected override void OnInit() {
        base.OnInit();
        // For example, a name of "Category_2" gives category value 2. A name without an underscore
        // throws IndexOutOfRangeException, and a non-numeric part throws FormatException.
        _category = (ItemCategory)int.Parse(name.Split('_')[1]);
        UpdateImages();
    }

    protected override void OnValueChanged(bool newVal) {
        base.OnValueChanged(newVal);
        UpdateImages();
    }

    void UpdateImages() {
        if (isEnabled && value) {
            if (background != null)
                background.visible = false;
            unSelectedUI.visible = false;
        } else {
            if (background != null)
                background.visible = true;
            unSelectedUI.visible = true;
        }
    }

    public ItemCategory category {
        get { return _category; }
    }

    public override bool isEnabled {
        get {
            return base.isEnabled;
        }
        set {
            base.isEnabled = value;
            UpdateImages();
        }
    }
}
