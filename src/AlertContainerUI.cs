/*
 * Container that holds a background and both alert panels, each found by child name. It starts
 * hidden because OnInit calls Remove, and Remove hides both panels along with the container.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class AlertContainerUI : ClipUI
{
    private Alert1ButtonUI alert1ButtonUI;
   
    private Alert2ButtonUI alert2ButtonUI;

    protected override ChildrenParseResult OnChildParse(Transform child, int index)
    {
        if (child.name == "Background")
        {
            // The background is claimed without attaching any component.
            return ChildrenParseResult.CONTINUE;
        }

        if (child.name == "Alert1Button")
        {
            alert1ButtonUI = ClipUI.AddComponent<Alert1ButtonUI>(child);
            return ChildrenParseResult.CONTINUE;
        }

        if (child.name == "Alert2Button")
        {
            alert2ButtonUI = ClipUI.AddComponent<Alert2ButtonUI>(child);
            return ChildrenParseResult.CONTINUE;
        }
        
        return base.OnChildParse(child, index);
    }

    protected override void OnInit()
    {
        base.OnInit();
        
        // Runs after base init, so the container and both panels begin hidden.
        Remove();
    }
    
    /**
     * 弹出panel
     */
    public void Show1Button(string label, string text, string okLabel, Action okCallback = null)
    {
        visible = true;
    }
    /**
     * 弹出panel
     */
    public void Show2Button()
    {
        visible = true;
    }

    /**
    * 移除panel
    */
    public void Remove()
    {
        // Unity's object check is false for an unassigned or destroyed panel, so missing children
        // are skipped.
        if (alert1ButtonUI && alert1ButtonUI.visible)
        {
            alert1ButtonUI.visible = false;
        }

        if (alert2ButtonUI && alert2ButtonUI.visible)
        {
            alert2ButtonUI.visible = false;
        }

        visible = false;
    }

    
}
