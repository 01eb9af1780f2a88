/*
 * Base panel whose visibility changes trigger the OnOpen and OnClose hooks for subclasses. A child
 * named CloseButton is wired to Close, which hides the panel and then raises closePanelCallback.
 */
using System;
using UnityEngine;

/// <summary>
/// 一个基础面板
/// </summary>
public class PanelUI : ClipUI
{
    protected ButtonUI closeButton;         //关闭按钮

    protected override ChildrenParseResult OnChildParse(Transform child, int index)
    {
        if (child.name == "CloseButton")
        {
            closeButton = AddComponent<ButtonUI>(child);
            // Subclasses can override CloseButtonClick to change what the button does.
            closeButton.clickCallback = CloseButtonClick;
            return ChildrenParseResult.CONTINUE;
        }
        return base.OnChildParse(child, index);
    }

    public override bool visible
    {
        get { return base.visible; }
        set
        {
            // The hooks fire only on an actual change, so opening a panel that is already open
            // does not call OnOpen again.
            if (value != base.visible)
            {
                base.visible = value;
                if (value)
                {
                    OnOpen();
                }
                else
                {
                    OnClose();
                }
            }
        }
    }

    protected virtual void CloseButtonClick()
    {
        Close();
    }

    protected virtual void OnOpen()
    {

    }

    protected virtual void OnClose()
    {

    }

    public void Open()
    {
        visible = true;
    }

    /// <summary>
    /// closePanelCallback is raised on every Close call, even when the panel was already hidden and
    /// OnClose did not run.
    /// </summary>
    public void Close()
    {
        visible = false;
        if (closePanelCallback != null)
        {
            closePanelCallback();
        }
    }

    public Action closePanelCallback;

}
