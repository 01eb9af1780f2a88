/*
 * Adds drag handling to a UI element by attaching a DragListener, either on a "ClickArea" child or
 * on its own object, and routes its begin, drag and end events through overridable methods. The
 * begin and drag events sample the mouse position in main-camera world space. The drag distance
 * and angle are derived from these samples, and the duration comes from the listener's timestamps.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DraggableClipUI : ClipUI
{
    private DragListener dragListener;

    public Action beginDragCallback;
    public Action DragCallback;
    public Action EndDragCallback;

    private Vector3 _initDragTouchPosition;
    private Vector3 _touchPosition;

    protected override void OnInit()
    {
        base.OnInit();
        // A ClickArea listener found during child parsing is kept; otherwise the listener is
        // placed on this object. In both cases its callbacks are rebound to the methods here.
        if (dragListener == null)
        {
            dragListener = AddComponent<DragListener>(gameObject);
        }
        dragListener.BeginDragCallback = OnBeginDrag;
        dragListener.DragCallback = OnDrag;
        dragListener.EndDragCallback = OnEndDrag;
    }

    protected override ChildrenParseResult OnChildParse(Transform child, int index)
    {
        if (child.name == "ClickArea")
        {
            dragListener = AddComponent<DragListener>(child);
            return ChildrenParseResult.CONTINUE;
        }
        return base.OnChildParse(child, index);
    }

    protected virtual void OnBeginDrag()
    {
        // Only begin and drag update the stored positions; end just forwards the event.
        _initDragTouchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        if (beginDragCallback != null)
        {
            beginDragCallback();
        }
    }

    protected virtual void OnDrag()
    {
        _touchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        if (DragCallback != null)
        {
            DragCallback();
        }
    }

    protected virtual void OnEndDrag()
    {
        if (EndDragCallback != null)
        {
            EndDragCallback();
        }
    }

    public float dragDistance
    {
        get { return Vector3.Distance(_initDragTouchPosition, _touchPosition); }
    }

    public float dragDuration
    {
        get { return dragListener.dragDuration; }
    }

    /// <summary>
    /// Unsigned angle in degrees, from 0 to 180, between straight down and the start point minus
    /// the current point, with z dropped. An upward drag gives 0, a sideways drag 90 and a downward
    /// drag 180.
    /// </summary>
    public float dragAngle
    {
        get { return Vector2.Angle(new Vector2(0, -10f), _initDragTouchPosition - _touchPosition); }
    }

    public Vector3 initDragTouchPosition
    {
        get { return _initDragTouchPosition; }
    }

    public Vector3 touchPosition
    {
        get { return _touchPosition; }
    }
}
