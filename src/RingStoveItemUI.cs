/*
 * One slot in the ring stove strip. It shows its current, bought or empty image depending on how a
 * given stove index compares with this slot's own index from IndexImageUI.
 */
using UnityEngine;

public class RingStoveItemUI : IndexImageUI {

    private ImageUI empty;
    private ImageUI bought;
    private ImageUI current;



    public RingStoveItemUI () {
	
	}

    protected override ChildrenParseResult OnChildParse(Transform child, int index) {
        switch (child.name) {
        case "current": 
            current = ClipUI.AddComponent<ImageUI>(child);
            return ChildrenParseResult.CONTINUE;
        case "bought": 
            bought = ClipUI.AddComponent<ImageUI>(child);
            return ChildrenParseResult.CONTINUE;
        case "empty": 
            empty = ClipUI.AddComponent<ImageUI>(child);
            return ChildrenParseResult.CONTINUE;
        }
        return base.OnChildParse(child, index);
    }


	#region getters & setters

    /// <summary>
    /// This is write-only, and after each set exactly one of the three images is visible.
    /// </summary>
    public int newItemIndex {
        set { 
            // For example, with a new index of 3, slot 3 shows current, lower slots show bought
            // and higher slots show empty.
            if (value == index) {
                bought.visible = false;
                empty.visible = false;
                current.visible = true;
            } else if (value < index) {
                bought.visible = false;
                empty.visible = true;
                current.visible = false;
            } else if (value > index) {
                bought.visible = true;
                empty.visible = false;
                current.visible = false;
            }
        }
    }

	#endregion
}
