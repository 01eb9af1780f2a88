/*
 * A toggle cell in the upgrade grid that wraps an item icon and a bought marker. Assigning an item
 * clears the selection and then enables the cell only if the user owns that item. Setting
 * itemToBuy turns an unowned cell into a selectable purchase candidate and selects it.
 */
using UnityEngine;


public class ItemToggleUI : ToggleUI {

    private ItemIconUI itemIcon;
    private ImageUI boughtIcon;
    private int _index;

	public ItemToggleUI () {

	}

    protected override void OnInit() {
        base.OnInit();
        // The index is the number after the first underscore in the object name; for example,
        // "Item_4" gives 4.
        _index = int.Parse(name.Split('_')[1]);
    }

    protected override ChildrenParseResult OnChildParse(Transform child, int index) {
        if (child.name == "ItemIcon") { 
            itemIcon = ClipUI.AddComponent<ItemIconUI>(child);
            return ChildrenParseResult.CONTINUE;
        }
        if (child.name == "Bought") { 
            boughtIcon = ClipUI.AddComponent<ImageUI>(child);
            return ChildrenParseResult.CONTINUE;
        }
        return base.OnChildParse(child, index);
    }

    private void UpdateStateIcons() {
        if (ClientDataVo.userData.HasItem(item)) {
            boughtIcon.visible = true;
            // Unowned items are disabled, so they become selectable only through itemToBuy.
            isEnabled = true;
        } else {
            boughtIcon.visible = false;
            isEnabled = false;
        }
    }

	#region getters & setters

    public bool itemToBuy {
        // True only for an enabled cell with no bought marker, which the setter below produces for
        // an unowned item.
        get { return isEnabled && !boughtIcon.visible; }
        set { 
            // Setting false does nothing; the state is reset only by assigning a new item.
            if (value) {
                isEnabled = true;
                boughtIcon.visible = false;
                this.value = true;
            }
        }
    }

	public ItemDataVo item {
        get { return itemIcon.item; }
        set {
            itemIcon.item = value;
            // Clearing the value first means a cell that was selected fires its change callback
            // with false before ownership is checked again.
            this.value = false;
            UpdateStateIcons();
        }
    }

    public int index {
        get { return _index; }
    }

	#endregion
}
