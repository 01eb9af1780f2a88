/*
 * Shows an integer in the inherited label and, when the value changes, briefly flashes the signed
 * difference in a separate child text. Setting currentValue works out the change, rewrites the
 * main text and calls ShowDiffEffect. ShowDiffEffect replaces any running DOTween sequence with
 * one that fades and slides the difference text in, holds it, then fades it out and slides it
 * back. The diffSequence field is the only state shared by the setter and the effect, and it is
 * cleared when a sequence finishes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 显示数值的差异
/// </summary>
public class DiffLabelUI : LabelUI
{
    private Text diffLabel;                            //显示差异的label
    private int _currentValue;
    private string _valueEnd = string.Empty;
    private Sequence diffSequence;
    /// <summary>
    /// Local Y the difference text slides to while it is shown; at the end it slides back to 0.
    /// </summary>
    public float moveDistY = -110;
    public float appearDuration = .2f;                  //显示持续时间
    public float displayDuration = 2;            //显示时间

    protected override void OnInit()
    {
        base.OnInit();
        // The difference text starts hidden, so nothing shows until the value first changes.
        diffVisible = false;
    }

    protected override ChildrenParseResult OnChildParse(Transform child, int index)
    {
        if (child.name == "DiffLabel")
        {
            diffLabel = child.GetComponent<Text>();
            return ChildrenParseResult.CONTINUE;
        }
        return base.OnChildParse(child, index);
    }

    public string valueEnd
    {
        get { return _valueEnd; }
        set { _valueEnd = value; }
    }

    public int currentValue
    {
        get { return _currentValue; }
        set
        {
            {
                // Difference from the previous value: going from 10 to 7 gives -3. Int formatting
                // already adds the minus sign, so only a rise gets an explicit '+'. A zero change
                // shows no effect and leaves the difference text hidden.
                int diffValue = value - _currentValue;

                diffVisible = false;
                _currentValue = value;

                if (diffValue > 0)
                {
                    diffLabel.text = "+"+diffValue + valueEnd;
                    ShowDiffEffect(Color.green);
                }
                else if (diffValue < 0)
                {
                    diffLabel.text = diffValue + valueEnd;
                    ShowDiffEffect(Color.red);
                }

                // The main text is rewritten on every set, including when the change is zero.
                labelText = _currentValue + valueEnd;
            }

        }
    }

    private void ShowDiffEffect(Color color)
    {
        if (diffSequence != null)
        {
            // Completing the old sequence first snaps its tweens to their end values, so two
            // sequences never drive the same color and position at once.
            diffSequence.Complete();
            diffSequence = null;
        }

        color.a = 0;
        diffLabel.color = color;
        diffVisible = true;

        diffSequence = DOTween.Sequence();
        diffSequence.Append(DOTween.ToAlpha(() => diffLabel.color, x => diffLabel.color = x, 1, appearDuration));
        diffSequence.Insert(0, diffLabel.gameObject.transform.DOLocalMoveY(moveDistY, 0.2f));
        // With the defaults the text fades in from 0 to 0.2 s and holds. It starts fading out at
        // 2.2 s and is back at Y 0 by 2.4 s. Afterwards it stays active but transparent until the
        // next change hides it.
        diffSequence.Insert(appearDuration + displayDuration, DOTween.ToAlpha(() => diffLabel.color, x => diffLabel.color = x, 0, appearDuration));
        diffSequence.Insert(appearDuration + displayDuration, diffLabel.gameObject.transform.DOLocalMoveY(0f, appearDuration));
        diffSequence.OnComplete(OnEffectComplete);
    }

    private bool diffVisible
    {
        get { return diffLabel.gameObject.activeSelf; }
        set { diffLabel.gameObject.SetActive(value); }
    }

    private void OnEffectComplete()
    {
        diffSequence = null;
    }
}
