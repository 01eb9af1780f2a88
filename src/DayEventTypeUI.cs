/*
 * Keeps every child as a type item and shows only the item whose type equals the assigned type,
 * acting as an icon switch for an event type.
 */
using System.Collections.Generic;
using UnityEngine;

public class DayEventTypeUI : ClipUI
{
    #region FIELDS
    private List<DayEventTypeItemUI> typeList = new List<DayEventTypeItemUI>();
    private DayEventType _type;
    #endregion FIELDS

    #region OVERRIDE_METHODS
    protected override void OnInit()
    {
        base.OnInit();
    }

    protected override ChildrenParseResult OnChildParse(Transform child, int index)
    {
        // Every child is taken as an item with no name check, and the base parse still runs for
        // it.
        typeList.Add(ClipUI.AddComponent<DayEventTypeItemUI>(child));
        return base.OnChildParse(child, index);
    }
    #endregion OVERRIDE_METHODS

    #region EVENTS
    #endregion EVENTS

    #region METHODS
    #endregion METHODS

    #region GETTERS_SETTERS
    public DayEventType type
    {
        get
        {
            return _type;
        }

        set
        {
            // If no child matches the value, all items end up hidden.
            _type = value;
            for (int i = 0; i < typeList.Count; i++)
            {
                if (typeList[i].type == value) typeList[i].visible = true;
                else typeList[i].visible = false;
            }
        }
    }
    #endregion GETTERS_SETTERS
}
