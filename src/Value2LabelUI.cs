/*
 * Adds a third text child named Value2 to ValueLabelUI, with properties for its text and color.
 * Names it does not claim pass on to ValueLabelUI and then to LabelUI.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
///<para>拥有三个Label和一个背景的组合</para>
/// </summary>
public class Value2LabelUI : ValueLabelUI
{
    private Text value2Label;

    protected override ChildrenParseResult OnChildParse(Transform child, int index)
    {
        if (child.name == "Value2")
        {
            value2Label = child.GetComponent<Text>();
            return ChildrenParseResult.CONTINUE;
        }
        return base.OnChildParse(child, index);
    }

    public string label2Value
    {
        // These properties need a child named Value2; there is no fallback.
        get { return value2Label.text; }
        set { value2Label.text = value; }
    }

    public Color value2Color
    {
        get { return value2Label.color; }
        set { value2Label.color = value; }
    }
}
