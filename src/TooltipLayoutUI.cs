/*
 * A tutorial tooltip clip with two labels bound from children named Label and Label2; setting
 * localeIndex fills them from locale keys and shows the clip.
 */
using UnityEngine;

public class TooltipLayoutUI : ClipUI
{
    private LabelUI label;
    private LabelUI label2;
    private int _layoutIndex;

    public TooltipLayoutUI()
    {
    }

    protected override void OnInit()
    {
        base.OnInit();
        // Takes the number after the first underscore of the object name, so Tooltip_2 gives 2. A
        // name without an underscore, or with a non-numeric part there, makes this throw.
        _layoutIndex = int.Parse(name.Split('_')[1]);
    }

    protected override ChildrenParseResult OnChildParse(Transform child, int index)
    {
        if (child.name == "Label")
        {
            label = AddComponent<LabelUI>(child);
            return ChildrenParseResult.CONTINUE;
        }

        if (child.name == "Label2")
        {
            label2 = AddComponent<LabelUI>(child);
            return ChildrenParseResult.CONTINUE;
        }
        return base.OnChildParse(child, index);
    }

    public int layoutIndex
    {
        get
        {
            return _layoutIndex;
        }
    }

    public int localeIndex
    {
        set
        {
            label.labelText = Locale.GetProperty("tutorial_tip_" + value + "_label_text");
            if (value != 3)
            {
                label2.labelText = Locale.GetProperty("tutorial_tip_" + value + "_label2_text");
            }
            visible = true;
        }
    }
}
