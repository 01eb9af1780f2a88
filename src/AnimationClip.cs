/*
 * Wraps an Animator and an optional SpriteRenderer on the same object so callers can play named
 * states, stop, change speed and hide the sprite without losing its alpha. OnInit must run first:
 * it fetches the components, records the starting alpha and routes AnimationCallback completion to
 * OnAnimationComplete. Hiding works only through the alpha channel. The color and hidden
 * properties both read and write alphaColor, which holds the alpha to restore.
 */
using UnityEngine;
using DG.Tweening;

public class AnimationClip : ClipUI
{

    protected Animator animator;
    protected AnimationCallback callback;
    private SpriteRenderer spriteRenderer;

    private bool _hidden = false;
    protected string animationName;

    /// <summary>
    /// 因为动画设置了隐藏需要修改alpha通道记录的变量
    /// 取负值时表示动画AlphaColor没初始化
    /// </summary>
    private float alphaColor = -1;

    protected override void OnInit()
    {
        base.OnInit();
        animator = GetComponent<Animator>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        callback = GetComponent<AnimationCallback>();
        if (animator == null)
        {
            Debug.LogError("Animation could not get Animator!");
        }

        if (spriteRenderer != null)
        {
            // Seeding alphaColor here means a later unhide restores the sprite's authored alpha
            // instead of falling back to 1.
            alphaColor = spriteRenderer.color.a;
        }

        if (callback != null)
        {
            // Subclasses receive completion through OnAnimationComplete; assigning
            // animationCompleteCallback later replaces this hook.
            callback.completeCallback = OnAnimationComplete;
        }
    }

    public float speed
    {
        get { return animator.speed; }
        set { animator.speed = value; }
    }

    public bool isPlaying
    {
        // An enabled Animator alone is not enough: visible is inherited, and Stop disables the
        // Animator so the clip then reads as not playing.
        get { return visible && animator.enabled; }
    }

    public Color color
    {
        get
        {
            if (spriteRenderer != null)
            {
                if (hidden)
                {//隐藏状态下，返回最后记录的alhpa值
                    Color c = spriteRenderer.color;
                    c.a = alphaColor;
                    return c;
                }
                return spriteRenderer.color;
            }

            return Color.white;
        }
        set
        {
            if (spriteRenderer != null)
            {
                Color c = value;
                // Example: with the sprite hidden at a saved alpha of 0.6, setting (1,0,0,0.3)
                // saves 0.3 and writes alpha 0, so unhiding later shows 0.3.
                if (hidden)
                {//隐藏状态下，记录alpha值，并设置alpha通道为0
                    alphaColor = c.a;
                    c.a = 0;
                }
                spriteRenderer.color = c;
            }
        }
    }

    public bool hidden
    {
        get { return _hidden; }
        set
        {
            // Without a SpriteRenderer the call is ignored and hidden stays false. Setting the
            // current value again also does nothing, so a second hide cannot overwrite the saved
            // alpha with 0.
            if (spriteRenderer != null && _hidden != value)
            {
                _hidden = value;
                Color color = spriteRenderer.color;
                if (value)
                {   //记录alpha，并设置为0
                    alphaColor = color.a;
                    color.a = 0;
                }
                else
                {//恢复alpha值
                    if (alphaColor == -1)
                    {//alpha未初始化
                        color.a = 1;
                    }
                    else
                    {
                        color.a = alphaColor;
                    }
                    alphaColor = color.a;
                }
                spriteRenderer.color = color;
            }
        }
    }

    /// <summary>
    /// 播放指定动画
    /// </summary>
    /// <param name="name">动作名字</param>
    /// <param name="normalizedTime">从第几帧开始[0.0,1.0]</param>
    public void Play(string name, float normalizedTime = 0.0f)
    {
        animationName = name;
        animator.enabled = true;
        // Plays on layer 0 only; a normalizedTime of 0.5 starts the state halfway through.
        animator.Play(name, 0, normalizedTime);
    }

    /// <summary>
    /// 静止状态
    /// </summary>
    public void Stop()
    {
        // A disabled Animator stops updating, so the current pose stays on screen.
        animator.enabled = false;
        //为了后续动画能够播放，需要将缩放倍数重置为1
        animator.speed = 1;
        OnStop();
    }

    protected virtual void OnStop() { }

    /// <summary>
    /// 动画播放完成时回调
    /// </summary>
    protected virtual void OnAnimationComplete() { }

    public void Rotate(Vector3 eulerAngles)
    {
        if (spriteRenderer != null)
        {
            // The rotation is relative and accumulates. The renderer came from GetComponent, so
            // this turns this object's own transform.
            spriteRenderer.transform.Rotate(eulerAngles);
        }
    }

    public System.Action animationCompleteCallback
    {
        set {
            if (callback != null)
            {
                // This replaces OnAnimationComplete as the completion target; when there is no
                // AnimationCallback the value is dropped.
                callback.completeCallback = value;
            }
        }
    }
}
