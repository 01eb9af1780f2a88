/*
 * Top game bar with a cash label, a pause button and a dough bar, each bound by child name during
 * parsing. Init hands the label and bar to EffectManager, then each update compares user data with
 * what is drawn, plays a rise or fall sound for cash changes and refills the dough bar. Clicks on
 * the bar and the pause button go out through callbacks set by the owner.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GameTopMenuUI : ClipUI
{
    private LabelUI cashLabel;
    private ButtonUI pauseBtn;
    private SliderUI _doughBar;
    /// <summary>
    /// Last cash value drawn; OnUpdate compares it with user data to detect a change.
    /// </summary>
    private int cash;

    public Action doughBarClickCallback;

    protected override void OnInit()
    {
        base.OnInit();

        EffectManager.instance.cashLabel = cashLabel;
        EffectManager.instance.doughBar = _doughBar;

        _doughBar.maxValue = UserDataVo.DOUGH_MAX;
        _doughBar.clickCallback = OnDoughBarClick;
        // Seeding cash here means the first update finds no difference and plays no sound for the
        // starting balance.
        UpdateCash(ClientDataVo.userData.cash);


    }

    protected override ChildrenParseResult OnChildParse(Transform child, int index)
    {
        if (child.name == "CashLabel")
        {
            cashLabel = ClipUI.AddComponent<LabelUI>(child);
            return ChildrenParseResult.CONTINUE;
        }
        if (child.name == "PauseBtn")
        {
            pauseBtn = ClipUI.AddComponent<ButtonUI>(child);
            return ChildrenParseResult.CONTINUE;
        }
        if (child.name == "DoughBar")
        {
            _doughBar = ClipUI.AddComponent<SliderUI>(child);
            return ChildrenParseResult.CONTINUE;
        }

        return base.OnChildParse(child, index);
    }

    void OnDoughBarClick()
    {
        if (doughBarClickCallback != null) doughBarClickCallback();
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();
        if (ClientDataVo.userData != null)
        {
            if (ClientDataVo.userData.cash != cash)
            {
                if (cash < ClientDataVo.userData.cash)
                {
                    AudioManager.PlaySound(SoundType.CASH_INCREASE);
                }
                else { 
                    AudioManager.PlaySound(SoundType.CASH_DECREASE);
                }
                UpdateCash(ClientDataVo.userData.cash);
            }

            if(ClientDataVo.userData.dough != _doughBar.value)
            {
                _doughBar.value = ClientDataVo.userData.dough;
                // The float cast gives a fraction of the maximum; with a maximum of 50, dough 15
                // gives 0.3 and highlights, dough 16 does not.
                if (ClientDataVo.userData.dough / (float)UserDataVo.DOUGH_MAX <= 0.3f)
                {
                    doughBar.highLight = true;
                }
                else doughBar.highLight = false;
            }
        }
        
    }

    void UpdateCash(int cash)
    {
        this.cash = cash;
        cashLabel.labelText = cash.ToString() + Locale.currency_sign;
    }

    /// <summary>
    /// Write-only; assigns straight to the pause button, so it can only be set after parsing has
    /// created the button.
    /// </summary>
    public Action pauseBtnCallback
    {
        set
        {
            pauseBtn.clickCallback = value;
        }
    }

    public SliderUI doughBar{
        get { return _doughBar; }
    }
}
