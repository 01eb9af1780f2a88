/*
 * Shows a row of ring stove slots and a description label. The slots are collected from the
 * PanTypeGrid children in parse order. ShowType hides slots beyond the city's maximum pans and
 * marks each slot as bought, current or empty relative to the given type.
 */
using UnityEngine;
using System.Collections.Generic;

public class RingStoveUI : ClipUI {

    /// <summary>
    /// This is filled only during child parsing; ShowType iterates over it.
    /// </summary>
    private List<RingStoveItemUI> panTypeImages = new List<RingStoveItemUI>();
    private LabelUI descriptionLabel;

    public RingStoveUI () {

    }

    protected override void OnInit() {
        base.OnInit();
    }

    protected override ChildrenParseResult OnChildParse(Transform child, int index) {
        switch (child.name) {
            case "PanTypeGrid":
                ParseChildrens(child, ParseTypeIcons);
                return ChildrenParseResult.CONTINUE;
            case "DescriptionLabel":
                descriptionLabel = ClipUI.AddComponent<LabelUI>(child);
                return ChildrenParseResult.CONTINUE;
            }
        return base.OnChildParse(child, index);
    }

    public void ParseTypeIcons(Transform child) {
        panTypeImages.Add(ClipUI.AddComponent<RingStoveItemUI>(child));
    }
        
    public void ShowType(int type) {
        int maxPans = ClientDataVo.userData.city.maxPans;
        for (int i = 0; i < panTypeImages.Count; i++) {
            // For example, with maxPans of 4, slots whose index is above 4 are hidden and the rest
            // stay visible.
            if (panTypeImages[i].index > maxPans)
                panTypeImages[i].visible = false;
            else
                panTypeImages[i].visible = true;
            // Hidden slots get their state updated as well.
            panTypeImages[i].newItemIndex = type; 
        }
    }

    #region getters & setters

    public string description {
        set { descriptionLabel.labelText = value; }
    }
	
	#endregion 
}
