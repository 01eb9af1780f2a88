/*
 * Adds a text child named Value beside the inherited Label and BackGround, and exposes its text
 * and color. Other children pass on to LabelUI.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
///<para>拥有两个Label和一个背景的组合</para>
/// </summary>
public class ValueLabelUI : LabelUI
{
    private Text valueLabel;

    protected override ChildrenParseResult OnChildParse(Transform child, int index)
    {
        if (child.name == "Value")
        {
            valueLabel = child.GetComponent<Text>();
            return ChildrenParseResult.CONTINUE;
        }
        return base.OnChildParse(child, index);
    }


    public string labelValue
    {
        // These properties need a child named Value; unlike the background, there is no fallback.
        get { return valueLabel.text; }
        set { valueLabel.text = value; }
    }

    public Color valueColor
    {
        get { return valueLabel.color; }
        set { valueLabel.color = value; }
    }
}
