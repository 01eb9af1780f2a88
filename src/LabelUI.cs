/*
 * Wraps a text child named Label and an optional image child named BackGround, and exposes their
 * text and colors as properties. Children with other names go to the base parser. Subclasses check
 * their own names first and then call this one.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 一个文本框，文本框可更改颜色
/// </summary>
public class LabelUI : ClipUI
{
    private Text textLabel;
    private Image bg;

    protected override ChildrenParseResult OnChildParse(Transform child, int index)
    {
        if (child.name == "Label")
        {
            textLabel = child.GetComponent<Text>();
            return ChildrenParseResult.CONTINUE;
        }
        else if (child.name == "BackGround")
        {
            bg = child.GetComponent<Image>();
            return ChildrenParseResult.CONTINUE;
        }
        return base.OnChildParse(child, index);
    }

    /// <summary>
    /// 文本
    /// </summary>
    public string labelText
    {
        // Unlike the background, the text properties have no fallback and need a child named
        // Label.
        get { return textLabel.text; }
        set { textLabel.text = value; }
    }
    /// <summary>
    /// 文本颜色
    /// </summary>
    public Color textColor
    {
        get { return textLabel.color; }
        set { textLabel.color = value; }
    }

    /// <summary>
    /// 文本组件
    /// </summary>
    public Text textComponent
    {
        get { return textLabel; }
    }

    /// <summary>
    /// 文本背景颜色
    /// </summary>
    public Color bgColor
    {
        // The background is optional: without it, reading gives white and writing does nothing.
        get { return bg == null ? Color.white : bg.color; }
        set { if (bg != null) bg.color = value; }
    }
}
