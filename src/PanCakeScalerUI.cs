/*
 * Fakes a pancake flip by tweening the Y scale. RotateHalf squashes it to 0.05 over half the
 * duration, then hides it, turns the side image to a random angle and calls back. RotateHalfBack
 * then grows it from 0.05 to 1 over the other half. The paused property pauses or resumes
 * whichever tween is current.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class PanCakeScalerUI : ClipUI {
    private PanCakeSideImageUI sideImageUI;
    private float minScale = 0.05f;
    private Action rotateHalfCallback;
    private Tweener scaleTweener;
    private bool _paused;

    protected override ChildrenParseResult OnChildParse(Transform child, int index){
        if (child.name == "SideImage"){
            sideImageUI = AddComponent<PanCakeSideImageUI>(child);
            return ChildrenParseResult.CONTINUE;
        }
        return base.OnChildParse(child, index);
    }

    public void RotateHalf(float rotationDuration, Action onComplete){
        rotateHalfCallback = onComplete;
        // onComplete is called without a null check, so callers must pass one. A duration of 0.4
        // gives 0.2 for each half.
        scaleTweener = transform.DOScaleY(minScale, rotationDuration/2).OnComplete(OnHalfRotated);
    }

    private void OnHalfRotated(){
        visible = false;
        sideImageUI.UpdateRotation();
        rotateHalfCallback();
    }

    public void RotateHalfBack(float rotationDuration, Action onComplete){
        rotateHalfCallback = onComplete;
        Vector3 scale = transform.localScale;
        // Starts from the squashed scale, whatever the current one is.
        scale.y = minScale;
        transform.localScale = scale;
        visible = true;
        scaleTweener = transform.DOScaleY(1, rotationDuration/2).OnComplete(OnRotated);
    }

    private void OnRotated(){
        // Cleared so that setting paused after the flip no longer touches the finished tween.
        scaleTweener = null;
        rotateHalfCallback();
    }

    public bool paused{
        get{
            return _paused;
        }
        set{
            _paused = value;
            if (scaleTweener != null){
                if (value){
                    scaleTweener.Pause();
                }else{
                    scaleTweener.Play();
                }
            }
        }
    }

    public void UpdateSprite(PanCakeSideVo panSideVo){
        sideImageUI.UpdateSprite(panSideVo);
    }

    public void ResetFry(){
        sideImageUI.ResetFry();
    }

    public void HideImage(){
        sideImageUI.visible = false;
    }
}
