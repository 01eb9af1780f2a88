/*
 * Holds one event type, read from the object's name when initialised.
 */
using System;
using UnityEngine;

public class DayEventTypeItemUI : ClipUI
{
    #region FIELDS
    private DayEventType _type;
    #endregion FIELDS

    #region OVERRIDE_METHODS
    protected override void OnInit()
    {
        base.OnInit();
        // The second underscore-separated part of the name is parsed as the integer value, so
        // "Item_3" gives type 3; a name without an underscore or with a non-number there throws.
        _type = (DayEventType)int.Parse(this.name.Split(new[] { '_' })[1]);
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
    }
    #endregion GETTERS_SETTERS
}
