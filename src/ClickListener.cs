/*
 * Receives pointer clicks on its object through the event system and forwards them to
 * clickCallback, unless isEnabled has been set to false.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ClickListener : ClipUI, IPointerClickHandler
{
    public Action clickCallback;

    private bool _isEnabled = true;

    protected override void OnInit()
    {
        base.OnInit();
    }

    public bool isEnabled
    {
        get { return _isEnabled; }
        set
        {
            _isEnabled = value;
        }
    }

    /// <summary>
    /// Called by the EventSystem; clicks that arrive while disabled are dropped, not queued.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (isEnabled && clickCallback != null)
        {
            clickCallback();
        }
    }
}
