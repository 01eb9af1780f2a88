/*
 * Shows the day popup with an animation whose completion closes the panel; during the tutorial the
 * popup closes as soon as it opens. A sound is scheduled 1.8 seconds after opening and plays only
 * if the popup is still visible by then, and closing disables the animation component again.
 */
using DG.Tweening;
using UnityEngine;

public class DayPopupUI : PanelUI
{
    #region FIELDS
    AnimationClip animationClip;
    LabelUI dayLabel;
    #endregion FIELDS

    #region OVERRIDE_METHODS
    protected override void OnInit()
    {
        base.OnInit();
        animationClip = ClipUI.AddComponent<AnimationClip>(gameObject);
        // Outside the tutorial, the end of the animation is what closes the popup.
        animationClip.animationCompleteCallback = Close;
        visible = false;
    }

    protected override ChildrenParseResult OnChildParse(Transform child, int index)
    {
        if (child.name == "DayLabel")
        {
            dayLabel = ClipUI.AddComponent<LabelUI>(child);
            return ChildrenParseResult.CONTINUE;
        }
        return base.OnChildParse(child, index);
    }

    protected override void OnOpen()
    {
        base.OnOpen();

        if (TutorialManager.isActive)
        {
            Close();
        }
        else
        {
            animationClip.enabled = true;
            DOVirtual.DelayedCall(1.8f, PlaySound);
        }
    }

    private void PlaySound()
    {
        // The visible check skips the sound when the popup was closed before the delay ran out.
        if(visible) AudioManager.PlaySound(SoundType.DAY_POPUP_DISSAPEAR);
    }

    protected override void OnClose()
    {
        base.OnClose();
        animationClip.enabled = false;
    }
    #endregion OVERRIDE_METHODS

    #region EVENTS
    #endregion EVENTS

    #region METHODS
    #endregion METHODS

    #region GETTERS_SETTERS
    public string label
    {
        set
        {
            dayLabel.labelText = value;
        }
    }
    #endregion GETTERS_SETTERS
}
