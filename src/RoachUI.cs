/*
 * A roach that moves along one of several numbered direction animations while its body plays a run
 * animation. Clicking or starting a drag on it kills it once: the smash animation plays, the kill
 * cost is added to cash with a flying value and sound, and the kill callback runs. When an
 * animation completes, a roach that was not killed reports an escape, and in both cases it is
 * stopped, hidden and destroyed. Its body is hidden whenever the view is not kitchen-only, and a
 * hidden roach cannot be killed.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class RoachUI : AnimationClip
{
    #region FIELDS
    public const Int32 roachKillCost = 1;
    public Int32 index = 0;
    private ButtonUI button;
    private DraggableClipUI drag;
    public Action roachKillCallback;
    public Action roachRunAwayCallback;
    private bool killed = false;
    private AnimationClip roachAnimatin;
    #endregion FIELDS

    #region ANIMATIONS
    #endregion ANIMATIONS

    #region OVERRIDE_METHODS
    protected override void OnInit()
    {
        base.OnInit();
        button = ClipUI.AddComponent<ButtonUI>(gameObject);
        drag = ClipUI.AddComponent<DraggableClipUI>(gameObject);

        button.clickCallback = OnRoachClick;
        button.sound = SoundType.NONE;
        // Starting a drag also kills, so a swipe over the roach counts as a hit.
        drag.beginDragCallback = OnRoachClick;

        // The end of a body animation, such as the smash, also reaches OnAnimationComplete, which
        // destroys the roach.
        roachAnimatin.animationCompleteCallback = OnAnimationComplete;
    }
    #endregion OVERRIDE_METHODS

    protected override ChildrenParseResult OnChildParse(Transform child, int index)
    {
        if (child.name == "ActionAnimation")
        {
            roachAnimatin = ClipUI.AddComponent<AnimationClip>(child);
            return ChildrenParseResult.CONTINUE;
        }
        return base.OnChildParse(child, index);
    }

    #region EVENTS
    private void OnRoachClick()
    {
        // The killed flag keeps a second click or drag from paying twice.
        if (!killed && roachAnimatin.hidden == false)
        {
            killed = true;
            roachAnimatin.Play("Roach_smash");
            EffectManager.instance.CreateFlyingValueEffect(roachKillCost.ToString() + Locale.currency_sign, Color.green, 1f, transform.position, EffectManager.instance.cashLabelPosition);
            ClientDataVo.userData.cash += roachKillCost;
            AudioManager.PlaySound(SoundType.ROACH_SMASH);
            // Stops the roach's own direction animation so it no longer moves while the smash
            // plays.
            Stop();

            if (roachKillCallback != null) roachKillCallback();
        }
    }
    #endregion EVENTS

    #region METHODS
    public void RunRoach(Int32 trajectory)
    {
        roachAnimatin.Play("Roach_run");
        // The trajectory number selects the direction animation by its name suffix.
        Play("RoachDirection_" + trajectory.ToString());
    }

    protected override void OnAnimationComplete()
    {
        base.OnAnimationComplete();
        if (killed == false)
        {
            if (roachRunAwayCallback != null) roachRunAwayCallback();
        }
        DestroyOnComplete();
    }

    private void DestroyOnComplete()
    {
        Stop();
        visible = false;
        Destroy(0);
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();
        if (PanelManager.isKitchenOnly)
        {
            roachAnimatin.hidden = false;
        } else
        {
            roachAnimatin.hidden = true;
        }
    }
    #endregion METHODS
}
