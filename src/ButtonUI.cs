/*
 * Wraps a UI button built from its child objects. During initialization it picks up a "Button"
 * child (with its label and enabled/disabled backgrounds) or a "ClickArea" child, and otherwise
 * falls back to a ClickListener on its own object. Every click path ends in OnButtonClick, which
 * plays the configured sound and then runs clickCallback. The isEnabled setter passes one flag to
 * whichever input component exists and swaps the label color and background images to match.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ButtonUI : ClipUI
{
    public SoundType sound = SoundType.BUTTON_CLICK;
    private Button guiButton;
    private Text textLabel;
    protected ImageUI enabledBg;
    protected ImageUI disabledBg;

    public Color enabledTextColor = Color.white;
    public Color disabledTextColor = Color.white;

    public Action clickCallback;
    private ClickListener clickListener;

    /// <summary>
    /// Runs after ClipUI.Init has parsed the children, so guiButton, textLabel and clickListener
    /// are already set here if matching children were found.
    /// </summary>
    protected override void OnInit()
    {
        base.OnInit();

        // Both colors take the label's current color, so until disabledTextColor is assigned after
        // init, toggling isEnabled leaves the text color unchanged.
        if (textLabel != null)
        {
            enabledTextColor = textLabel.color;
            disabledTextColor = textLabel.color;
        }

        // A ClickArea child found during parsing takes priority. Without one, a Unity Button gets
        // an onClick listener, and only when neither exists is a ClickListener added to this
        // object.
        if (clickListener == null)
        {
            if (guiButton == null)
            {
                clickListener = AddComponent<ClickListener>(transform);
            }
            else
            {
                guiButton.onClick.AddListener(() => OnButtonClick());
            }
        }

        if (clickListener != null)
        {
            clickListener.clickCallback = OnButtonClick;
        }
    }

    protected override ChildrenParseResult OnChildParse(Transform child, int index)
    {
        if (child.name == "Button")
        {
            guiButton = child.GetComponent<Button>();
            // Only the direct children of the Button child are examined by PaserButtonChildrens.
            ParseChildrens(child, PaserButtonChildrens);
            return ChildrenParseResult.CONTINUE;
        }
        else if (child.name == "ClickArea")
        {
            clickListener = AddComponent<ClickListener>(child);
            return ChildrenParseResult.CONTINUE;
        }
        return base.OnChildParse(child, index);
    }

    protected virtual void PaserButtonChildrens(Transform child)
    {
        if (child.name == "Label")
        {
            textLabel = child.GetComponent<Text>();
        }
        else if (child.name == "EnabledBg")
        {
            enabledBg = AddComponent<ImageUI>(child);
            enabledBg.visible = true;
        }
        else if (child.name == "DisabledBg")
        {
            disabledBg = AddComponent<ImageUI>(child);
            disabledBg.visible = false;
        }
    }

    /// <summary>
    /// Reads the Unity Button first, then the ClickListener, and reports false when neither exists.
    /// </summary>
    public virtual bool isEnabled
    {
        get
        {
            if (guiButton != null)
            {
                return guiButton.enabled;
            }
            else if (clickListener != null)
            {
                return clickListener.isEnabled;
            }
            return false;
        }
        set
        {
            if (guiButton != null)
            {
                guiButton.enabled = value;
            }
            if (clickListener != null)
            {
                clickListener.isEnabled = value;
            }
            if (textLabel != null)
            {
                if (value)
                {
                    textLabel.color = enabledTextColor;
                }
                else
                {
                    textLabel.color = disabledTextColor;
                }
            }
            if (enabledBg != null)
            {
                // With only an enabled background, the disabled state is shown by dimming it to
                // 0.7 alpha rather than hiding it. With both backgrounds, exactly one is visible
                // at a time.
                if (disabledBg == null)
                {
                    enabledBg.visible = true;
                    if (value)
                    {
                        enabledBg.alpha = 1f;
                    }
                    else
                    {
                        enabledBg.alpha = 0.7f;
                    }
                }
                else
                {
                    enabledBg.visible = value;
                }
            }
            if (disabledBg != null)
            {
                disabledBg.visible = !value;
            }
        }
    }

    public bool hasLabel
    {
        get { return textLabel != null; }
    }

    public string label
    {
        get
        {
            if (hasLabel)
            {
                return textLabel.text;
            }
            return null;
        }

        set
        {
            if (hasLabel)
            {
                textLabel.text = value;
            }
        }
    }

    /// <summary>
    /// The sound plays on every click, even when clickCallback is null.
    /// </summary>
    protected virtual void OnButtonClick()
    {
        AudioManager.PlaySound(sound, false);
        if (clickCallback != null)
        {
            clickCallback();
        }
    }
}
