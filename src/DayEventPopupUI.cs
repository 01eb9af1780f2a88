/*
 * Shows a popup for one day event type. Children are wired by name during parsing, and Show sets
 * the type, refreshes the texts and images through Localize, and opens the panel. Localize builds
 * locale keys from the integer value of the type and then chooses between a matching description
 * image and the text label. A counter of Show calls since the last reset lets a caller step
 * through a list of events one popup at a time.
 */
using System.Collections.Generic;
using UnityEngine;

public class DayEventPopupUI : PanelUI
{
    #region FIELDS
    private DayEventTypeUI dayEventTypeUI;
    private LabelUI typeLabel, titleLabel, textLabel;
    private List<IndexImageUI> typeImages = new List<IndexImageUI>();
    private DayEventType type = DayEventType.MANAGER;
    /// <summary>
    /// Number of Show calls since the last ResetShowedCount; read through showed as the index of
    /// the next event to present.
    /// </summary>
    private int _showed;
    #endregion FIELDS

    #region OVERRIDE_METHODS
    protected override void OnInit()
    {
        base.OnInit();

        // Starts hidden and becomes visible only through Open in Show.
        visible = false;
        ResetShowedCount();
    }

    protected override ChildrenParseResult OnChildParse(Transform child, int index)
    {
        switch (child.name)
        {
            case "DayEventTypeImage":
                dayEventTypeUI = ClipUI.AddComponent<DayEventTypeUI>(child);
                return ChildrenParseResult.CONTINUE;
            case "Labels":
                ParseChildrens(child, LabelParse);
                return ChildrenParseResult.CONTINUE;
            // Each child of this container becomes an image whose index is compared with the event
            // type in UpdateDescription.
            case "DesriptionImages":
                ParseChildrens(child, ParseDescriptionImages);
                return ChildrenParseResult.CONTINUE;
        }
        return base.OnChildParse(child, index);
    }

    private void LabelParse(Transform child)
    {
        if (child.name == "TypeLabel") typeLabel = ClipUI.AddComponent<LabelUI>(child);
        else if (child.name == "TitleLabel") titleLabel = ClipUI.AddComponent<LabelUI>(child);
        else if (child.name == "TextLabel") textLabel = ClipUI.AddComponent<LabelUI>(child);
    }

    private void ParseDescriptionImages(Transform child)
    {
        typeImages.Add(ClipUI.AddComponent<IndexImageUI>(child));
    }

    public override void Localize()
    {
        base.Localize();
        // Keys end in the type's integer value, so each enum member needs its own name, label and
        // text entries.
        typeLabel.labelText = Locale.GetProperty("inspector_panel_name_" + (int)type);
        titleLabel.labelText = Locale.GetProperty("inspector_panel_label_" + ((int)type));
        textLabel.labelText = Locale.GetProperty("inspector_panel_text_" + ((int)type));
        closeButton.label = Locale.play_btn_label;

        UpdateDescription();

    }

    private void UpdateDescription()
    {
        // The text label stays visible only when no image has an index equal to the type; a match
        // hides the text and shows that image, and every other image is hidden.
        textLabel.visible = true;
        for (int i = 0; i < typeImages.Count; i++)
        {
            if (typeImages[i].index == (int)type)
            {
                textLabel.visible = false;
                typeImages[i].visible = true;
            }
            else
            {
                typeImages[i].visible = false;
            }
        }
    }
    #endregion OVERRIDE_METHODS

    #region EVENTS
    #endregion EVENTS

    #region METHODS
    public void Show(DayEventType type)
    {
        // Counted before opening, so when the popup closes the caller already sees the advanced
        // count and can pick the next event.
        _showed++;
        this.type = type;
        dayEventTypeUI.type = type;
        Localize();
        Open();
    }

    public void ResetShowedCount()
    {
        _showed = 0;
    }
    #endregion METHODS

    #region GETTERS_SETTERS
    public int showed
    {
        get
        {
            return _showed;
        }
    }
    #endregion GETTERS_SETTERS
}
