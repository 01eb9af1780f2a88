/*
 * Power-outage panel made of switches under a light overlay and a darkening shadow. CheckBreak is
 * polled with elapsed time, and at a scheduled break, turning electricity off flips a random group
 * of switches off, shows the overlay and plays a flicker. Switches can only be clicked back on;
 * once all are on the overlay hides, and closing the panel sets electricityOn from the overlay.
 * Reset sets the schedule and GameEnds clears it.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

public class SwitchPanelUI : PanelUI
{
    public ImageUI darkShadowUI;
    public ImageUI lightUI;
    public ButtonUI electricityBtn;

    private List<SwitchUI> switchList = new List<SwitchUI>();
    private bool buttonVisible = false;

    /// <summary>
    /// Inclusive bounds for how many switches go off in one outage, capped at the number of
    /// switches.
    /// </summary>
    public int disabledMinCount = 5;
    public int disabledMaxCount = 5;
    private bool _electricityOn = true;

    private SelectableImageUI bgImage;

    private List<float> breakPoints;
    /// <summary>
    /// Index of the next break point to check; CheckBreak advances it by one for each break.
    /// </summary>
    private int happenedBreaks = 0;

    private Sequence lightSequence;
    protected override void OnInit()
    {
        base.OnInit();
    }

    protected override ChildrenParseResult OnChildParse(UnityEngine.Transform child, int index)
    {
        switch (child.name)
        {
            case "SwitchContainer":
                ParseChildrens(child, ParseSwitches);
                break;

            case "Light":
                lightUI = ClipUI.AddComponent<ImageUI>(child);
                break;
            case "Background":
                bgImage = ClipUI.AddComponent<SelectableImageUI>(child);
                break;

            default:
                return base.OnChildParse(child, index);
        }
        return ChildrenParseResult.CONTINUE;
    }

    private void ParseSwitches(Transform child)
    {
        SwitchUI s = ClipUI.AddComponent<SwitchUI>(child);
        s.clickCallback = OnSwitchClick;
        switchList.Add(s);
    }

    void OnSwitchClick()
    {
        AudioManager.PlaySound(SoundType.LIGHT_SWITCH_ON);

        // Any switch still off ends the check, so power returns only once every switch is on.
        for (int i = 0; i < switchList.Count; i++)
        {
            if (!switchList[i].value)
            {
                return;
            }
        }
        AudioManager.PlaySound(SoundType.POWER_ON, true);
        lightUI.visible = false;
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        for (int i = 0; i < switchList.Count; i++)
            switchList[i].isEnabled = true;

        PanelManager.OpenPanel(PanelTypes.PANEL_SWITCH);

        for (int i = 0; i < switchList.Count; i++)
            switchList[i].isEnabled = true;
    }

    protected override void OnClose()
    {
        base.OnClose();
        PanelManager.ClosePanel(PanelTypes.PANEL_SWITCH);
        // The overlay is hidden only when every switch is on, so closing with switches still off
        // leaves electricity off.
        _electricityOn = !lightUI.visible;
    }

    void TurnOffRandomSwitches()
    {
        AudioManager.PlaySound(SoundType.POWER_OFF, true);
        List<int> indexes = new List<int>();
        for (int i = 0; i < switchList.Count; i++)
            indexes.Add(i);

        // Integer Random.Range excludes its upper bound, hence the +1; with 8 switches and both
        // bounds 5, five distinct switches go off, since each picked index is removed.
        int count = UnityEngine.Random.Range(disabledMinCount, disabledMaxCount + 1);
        if (count > switchList.Count) count = switchList.Count;
        int r = 0;

        for (int i = 0; i < count; i++)
        {
            r = UnityEngine.Random.Range(0, indexes.Count);
            switchList[indexes[r]].value = false;
            indexes.RemoveAt(r);
        }

        indexes.Clear();
        indexes = null;

        _electricityOn = false;
        lightUI.visible = true;
    }

    public void LightAnimation()
    {
        lightSequence = DOTween.Sequence();
        darkShadowUI.alpha = 0;
        // Shadow alpha rises from 0 to 1 in 0.2 s, flickers between 0.2 and 1, and settles at 0.59
        // at 1 s.
        lightSequence.Append(DOTween.ToAlpha(() => darkShadowUI.color, x => darkShadowUI.color = x, 1f, 0.2f))
            .Insert(0.2f, DOTween.ToAlpha(() => darkShadowUI.color, x => darkShadowUI.color = x, 0.2f, 0.1f))
            .Insert(0.3f, DOTween.ToAlpha(() => darkShadowUI.color, x => darkShadowUI.color = x, 0.65f, 0.1f))
            .Insert(0.4f, DOTween.ToAlpha(() => darkShadowUI.color, x => darkShadowUI.color = x, 0.3f, 0.1f))
            .Insert(0.5f, DOTween.ToAlpha(() => darkShadowUI.color, x => darkShadowUI.color = x, 0.8f, 0.2f))
            .Insert(0.7f, DOTween.ToAlpha(() => darkShadowUI.color, x => darkShadowUI.color = x, 0.65f, 0.1f))
            .Insert(0.8f, DOTween.ToAlpha(() => darkShadowUI.color, x => darkShadowUI.color = x, 1, 0.1f))
            .Insert(0.9f, DOTween.ToAlpha(() => darkShadowUI.color, x => darkShadowUI.color = x, 0.59f, 0.1f));
        lightSequence.OnComplete(OnSequenceComplete);

    }

    private void OnSequenceComplete()
    {
        // The button appears here only if ShowButton was called while the flicker was running.
        if (buttonVisible)
        {
            electricityBtn.visible = true;
        }
    }

    public bool electricityOn
    {
        get {
            return _electricityOn;
        }

        set {
            // Only a change from on to off does work; setting true just updates the flag and
            // neither turns switches on nor hides the overlay.
            if (_electricityOn != value)
            {
                if (!value)
                {
                    TurnOffRandomSwitches();
                    LightAnimation();
                }

                _electricityOn = value;
            }
        }
    }

    public void Reset(List<float> breakPoints)
    {
        this.breakPoints = breakPoints;
        electricityOn = true;

        happenedBreaks = 0;
    }

    public void ShowButton()
    {
        buttonVisible = true;
        if (!electricityBtn.visible && !lightSequence.IsPlaying())
        {
            electricityBtn.visible = true;
        }
    }

    public void HideButton()
    { 
        buttonVisible = false;

        if (electricityBtn != null)
            electricityBtn.visible = false;
    }

    public void CheckBreak(float timePassed)
    {
        if (breakPoints != null)
        {
            if (happenedBreaks < breakPoints.Count)
            {
                // Only the next break point is compared, so at most one break fires per call; with
                // points 10 and 25, time 12 fires the first and later calls wait past 25.
                if (breakPoints[happenedBreaks] < timePassed)
                {
                    // A break that comes while power is already off is still counted but causes no
                    // second outage.
                    if (electricityOn) electricityOn = false;
                    happenedBreaks++;
                }
            }
                
        }
       
    }

    public void GameEnds()
    {
        electricityOn = true;
        // This is the same list object passed to Reset, so the caller's list is emptied too.
        if (breakPoints != null) breakPoints.Clear();
    }

    public void GameInited()
    {
        // The background image is picked by the current city's id.
        bgImage.index = ClientDataVo.userData.city.id;
    }
}
