/*
 * Switch button whose on or off state is stored as a slider value of 1 or 0, with its "LightOn"
 * image shown while on. A click can only turn it on; clicking a switch that is already on does
 * nothing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SwitchUI : ButtonUI
{
    private SliderUI slider;
    private ImageUI lightOn;
    private int _index ;

    protected override void OnInit()
    {
        base.OnInit();
        slider = ClipUI.AddComponent<SliderUI>(gameObject);
        value = true;

        // The index is the text after the first underscore, so "Switch_3" gives 3; a name without
        // an underscore makes this throw.
        _index = int.Parse(name.Split('_')[1]);
    }

    protected override ChildrenParseResult OnChildParse(Transform child, int index)
    {
        if (child.name == "LightOn")
        {
            lightOn = ClipUI.AddComponent<ImageUI>(child);
            return ChildrenParseResult.CONTINUE;
        }

        return base.OnChildParse(child, index);
    }

    protected override void OnButtonClick()
    {
        if (!value)
        {
            value = !value;
            base.OnButtonClick();
        }
    }

    public bool value
    {
        get { return slider.value == 1; }
        set {
            if (value) slider.value = 1;
            else slider.value = 0;

            lightOn.visible = value;


        }
    }

    public int index
    {
        get { return _index; }

    }
}
