/*
 * Wraps a uGUI Slider and makes the whole object clickable through a ButtonUI that is added to it
 * at init. The slider comes from a child named Slider when one is parsed, and otherwise from the
 * same GameObject.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 滑动条UI
/// </summary>
public class SliderUI : ClipUI
{
    private Slider guiSlider;
    private ButtonUI buttonUI;

    protected override void OnInit()
    {
        base.OnInit();
        buttonUI = AddComponent<ButtonUI>(gameObject);
        if (guiSlider == null)
        {
            guiSlider = GetComponent<Slider>();
        }
    }

    protected override ChildrenParseResult OnChildParse(Transform child, int index)
    {
        if (child.name == "Slider")
        {
            guiSlider = child.GetComponent<Slider>();
            return ChildrenParseResult.CONTINUE;
        }
        return base.OnChildParse(child, index);
    }

    /// <summary>
    /// Values go straight to the Slider, which clamps them to its own min and max.
    /// </summary>
    public float value
    {
        get { return guiSlider.value; }
        set
        {
            guiSlider.value = value;
        }
    }

    public float maxValue
    {
        get { return guiSlider.maxValue; }
        set { guiSlider.maxValue = value; }
    }

    /// <summary>
    /// Click handling is passed to the ButtonUI, so this works only after OnInit has created it.
    /// </summary>
    public Action clickCallback
    {
        get { return buttonUI.clickCallback; }
        set { buttonUI.clickCallback = value; }
    }
}
