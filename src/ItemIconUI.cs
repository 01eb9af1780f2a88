/*
 * Shows an item's icon by building a sprite name from the item's category, type and city, then
 * looking it up in the SpriteHolder on the PlaceHolder child. Child parsing must find PlaceHolder
 * before OnInit reads its SpriteHolder. Every assignment of item redraws the icon.
 */
using UnityEngine;



public class ItemIconUI : ClipUI {

    private ItemDataVo _item;

    private ImageUI placeHolder;
    private SpriteHolder spriteHolder;

    public ItemIconUI () {

	}

    protected override void OnInit() {
        base.OnInit();
        visible = true;
        spriteHolder = placeHolder.GetComponent<SpriteHolder>();
    }

    protected override ChildrenParseResult OnChildParse(Transform child, int index) {
        if (child.name == "PlaceHolder") {
            placeHolder = ClipUI.AddComponent<ImageUI>(child);
            return ChildrenParseResult.CONTINUE;
        }
        return base.OnChildParse(child, index);
    }

    private void UpdateImage() {
        // A category not listed below leaves the name empty, and that empty name is still passed
        // to GetSprite.
        string spriteName = string.Empty;
        switch (item.category) {
        case ItemCategory.RING_STOVE: 
            // Ring stoves always use the type-0 pan sprite for their city; for example, city 3
            // gives "pan-0-city-3".
            spriteName = "pan-0-city-" + item.city.ToString (); 
            break;
        case ItemCategory.PAN: 
            // For example, type 2 in city 1 gives "pan-2-city-1".
            spriteName = "pan-" + item.type.ToString () + "-city-" + item.city.ToString (); 
            break;
        case ItemCategory.BURNER: 
            spriteName = "burner-" + item.type.ToString () + "-city-" + item.city.ToString (); 
            break;
        case ItemCategory.OIL: 
            spriteName = "oil-" + item.type.ToString () + "-city-" + item.city.ToString (); 
            break;
        case ItemCategory.SPATULA: 
            spriteName = "spatula-" + item.type.ToString () + "-city-" + item.city.ToString (); 
            break;
        }
        placeHolder.sprite = spriteHolder.GetSprite(spriteName);
    }

	#region getters & setters

	public ItemDataVo item {
        get { return _item; }
        set {
            _item = value;
            UpdateImage();
        }
    }

	#endregion
}
