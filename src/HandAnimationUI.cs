/*
 * Shows a hand-gesture hint. Play makes the clip visible, enables its animator and starts one of
 * four named animator states from time zero. The completion and stop callbacks hide it again.
 */
using UnityEngine;

public class HandAnimationUI : AnimationClip
{
    public HandAnimationUI()
    {
    }

    protected override void OnInit()
    {
        base.OnInit();
    }

    public void Play(HandAnimationType type)
    {
        visible = true;
        animator.enabled = true;
        // Each type maps to one animator state, restarted on layer 0 at normalized time 0. A type
        // without a case leaves the clip visible and the animator enabled but starts no new state.
        switch (type)
        {
            case HandAnimationType.CLICK_PAN:
                animator.Play("TapAnimation", 0, 0f);
                break;
            case HandAnimationType.SWIPE_PAN:
                animator.Play("SwipeAnimation", 0, 0f);
                break;
            case HandAnimationType.CLICK_DOUGH_BAR:
                animator.Play("DoughBarTapAnimation", 0, 0f);
                break;
            case HandAnimationType.SWIPE_MILK:
                animator.Play("MilkSwipeAnim", 0, 0f);
                break;
        }
    }

    protected override void OnAnimationComplete()
    {
        base.OnAnimationComplete();
        visible = false;
        animator.enabled = false;
    }

    protected override void OnStop()
    {
        base.OnStop();
        visible = false;
    }
}
