/*
 * Tracks drag gestures delivered by the event system, records real-time start and end stamps, and
 * forwards each drag phase to an optional callback.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DragListener : ClipUI, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public Action BeginDragCallback;
    public Action DragCallback;
    public Action EndDragCallback;

    private float dragStart;
    private float dragEnd;
    private bool _isDragging;

    protected override void OnInit()
    {
        base.OnInit();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        _isDragging = true;
        dragStart = Time.realtimeSinceStartup;
        if (BeginDragCallback != null)
        {
            BeginDragCallback();
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (DragCallback != null)
        {
            DragCallback();
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        dragEnd = Time.realtimeSinceStartup;
        _isDragging = false;
        if (EndDragCallback != null)
        {
            EndDragCallback();
        }
    }

    public bool isDragging
    {
        get { return _isDragging; }
    }

    /// <summary>
    /// While a drag is in progress, returns the time elapsed so far; otherwise returns the length
    /// of the last completed drag. Because realtimeSinceStartup is used, time scale has no effect.
    /// Example: a drag that begins at 10.0 and ends at 10.4 gives 0.4.
    /// </summary>
    public float dragDuration
    {
        get
        {
            if (isDragging)
            {
                return Time.realtimeSinceStartup - dragStart;
            }
            else
            {
                return dragEnd - dragStart;
            }
        }
    }
}
