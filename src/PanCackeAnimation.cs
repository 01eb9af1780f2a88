/*
 * Plays a pancake's pan animations, mapping each PanAnimations value to a clip name. FillPan and
 * StartAnimation start one clip with an optional completion callback. FryAnim is called repeatedly
 * with the fry progress: it restarts frying or fire whenever the clip has ended and darkens the
 * frying tint as the pancake cooks.
 */
using UnityEngine;
using System;

public class PanCackeAnimation : AnimationClip {
    /// <summary>
    /// True only while the fill clip is actually playing.
    /// </summary>
    public bool isFilling{
        get{
            return currentAnim == PanAnimations.FILL_PAN && isPlaying;
        }
    }
    private PanAnimations currentAnim;
    private Action OnCompleteCallback;

    private string AnimationName(PanAnimations type){
        switch(type){
            case PanAnimations.FILL_PAN:
            return "FillPan";
            
            case PanAnimations.FRY_PAN:
            return "FryingPan";            

            case PanAnimations.FIRE_PAN:
            return "StartFirePan";            

            default:
            return "Blank";
        }
    }

    public void StartAnimation(PanAnimations type, Action OnComplete = null){
        currentAnim = type;
        visible = true;
        OnCompleteCallback = OnComplete;
        Play(AnimationName(type), 0);
        // Clears any frying tint, except while hidden.
        if (!hidden)
            color = Color.white;
    }

    public void FillPan(Action OnComplete = null){
        Vector3 rot = Vector3.zero;
        // Gives each fill a random whole-degree angle from 0 to 359.
        rot.z = UnityEngine.Random.Range(0,360);
        Rotate(rot);
        StartAnimation(PanAnimations.FILL_PAN, OnComplete);
    }

    public void FryAnim(float fryState, float bakeValue){
        // Below a fry state of 0.2 the clip is stopped and hidden.
        if (fryState >= 0.2f){
            // Once bakeValue reaches 200 during frying, the clip switches to fire, and once
            // fire has started it keeps replaying fire.
            if (isPlaying && bakeValue >= PanCakeSideVo.maxFryValue && currentAnim == PanAnimations.FRY_PAN){
                visible = true;
                color = Color.white;
                transform.rotation = Quaternion.identity;
                StartAnimation(PanAnimations.FIRE_PAN);                
            }else if(!isPlaying && currentAnim != PanAnimations.FIRE_PAN){
                visible = true;
                StartAnimation(PanAnimations.FRY_PAN);
            }else if(!isPlaying && currentAnim == PanAnimations.FIRE_PAN){
                visible = true;
                StartAnimation(PanAnimations.FIRE_PAN);
            }

            if (isPlaying && !hidden && currentAnim == PanAnimations.FRY_PAN){
                // Maps fry states from 0.2 to 1 onto 0 to 1, so 0.6 gives 0.5, a grey halfway
                // between white and black.
                float percentage = (fryState - 0.2f) / 0.8f;
                color = Color.Lerp(Color.white, Color.black, percentage);
            }
        }else{
            Stop();
            visible = false;
        }
    }

    /// <summary>
    /// Runs the callback passed to the most recent StartAnimation, if there is one.
    /// </summary>
    protected override void OnAnimationComplete(){
        base.OnAnimationComplete();
        if (OnCompleteCallback != null)
            OnCompleteCallback();
    }

    public void FireAnim(){}
}
