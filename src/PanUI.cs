/*
 * A pan button that fills, reports and removes pancakes. A click or a short drag fills an empty
 * active pan when filling is allowed, or passes a click to the pancake already on the pan; a
 * longer drag removes the pancake in one of two ways depending on its angle. Filling costs dough
 * and needs an unlocked, active pan, and removal shows the pancake's profit as a flying value and
 * forwards it to the remove callback. Overheat time of removed pancakes is summed until Reset.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class PanUI : ButtonUI
{
	/// <summary>
	/// Parsed from the object's name; a pan whose index is above the user's active pan count is
	/// locked.
	/// </summary>
	private int _index;
	private bool _activePan;

	private PanCakeUI panCake;
	private PanIndicatorUI panIndicator;
	private IndexImageListUI panIcon;
	private Action<PanCakeVo> _panCakeRemoveCallback;
	private Action _panCakeAddCallback;

	private Tween fillTween;
	private bool autoFill = false;

	public bool allowFill = false;
	public Action<PanCakeVo> panCakeOverheatCallback;
	public float minDragDist = 30f;
	public float minFillDelay = 0.5f;
	public float maxFillDelay = 3f;

	private float _overheatDuration;
	private int overheatCount = 0;

	protected override void OnInit()
	{
		base.OnInit();

		panCake.panIndicator = panIndicator;
		panCake.OnPanCakeRemoved = OnPanCakeRemoved;
		// The second underscore-separated part of the name is the pan number, e.g. "Pan_3" gives
		// 3.
		_index = int.Parse(this.name.Split(new[] {'_'})[1]);
		panCake.EndDragCallback = OnEndPancakeDrag;

		sound = SoundType.NONE;
	}

	protected override ChildrenParseResult OnChildParse(Transform child, int index)
	{
		switch(child.name)
		{
			case "PanCake":
				panCake = ClipUI.AddComponent<PanCakeUI>(child);
				return ChildrenParseResult.CONTINUE;
			case "PanIndicator":
				panIndicator = ClipUI.AddComponent<PanIndicatorUI>(child);
				return ChildrenParseResult.CONTINUE;
			case "PanIcon":
				panIcon = ClipUI.AddComponent<IndexImageListUI>(child);
				return ChildrenParseResult.CONTINUE;
		}
		return base.OnChildParse(child, index);
	}

	public void Reset ()
	{
		StopFillDelay();
		_overheatDuration = 0;
		panCake.ResetPanCake();
	}

	#region EVENTS

	protected override void OnButtonClick()
	{
		base.OnButtonClick();
		OnPanCakeClick();
	}

	private void OnPanCakeClick()
	{
		// Ignored while the pancake animates or while the tutorial waits on a serving step.
		if(!panCake.isRotating && !panCake.isFilling && !panCake.isMoving && !TutorialManager.IsPendingStep(TutorialStep.PAN_SERVE) && !TutorialManager.IsPendingStep(TutorialStep.PAN_SERVE_POPUP))
		{
			if (panCake.visible)
            {
				panCake.OnPanAreaClick(SliderZone.GREEN);
            }
			else if(!autoFill && allowFill)
            {
				FillPanCake();
            }
		}
	}
	
	private void OnPanCakeOverHeat(PanCakeVo panCakeVo)
	{
		if (panCakeOverheatCallback != null)
        {
			panCakeOverheatCallback(panCakeVo);
        }
	}

	private void OnPanCakeRemoved(PanCakeVo panCakeVo)
	{
		StopFillDelay();

		// Accumulated so overheatDuration still counts pancakes already taken off the pan.
		_overheatDuration += panCakeVo.overheatDuration;

		Color flyingValueColor;
		string countText;
		int panCakeProfit = panCakeVo.conditionPrice;
		CityDataVo currentCity = ClientDataVo.userData.city;

		// Color follows profit against the city's normal profit: equal is yellow, more is green,
		// and less is red and shown without a plus sign.
		if (panCakeProfit == currentCity.normalProfit)
        {
			flyingValueColor = Color.yellow;
			countText = "+" + panCakeProfit.ToString() + Locale.currency_sign;
		}
		else if(panCakeProfit > currentCity.normalProfit)
        {
			flyingValueColor = Color.green;
			countText = "+" + panCakeProfit.ToString() + Locale.currency_sign;
		}
        else
        {
			flyingValueColor = Color.red;
			countText = panCakeProfit.ToString() + Locale.currency_sign;
		}
		
		EffectManager.instance.CreateFlyingValueEffect(countText, flyingValueColor, 1f, panCake.globalInitPos, EffectManager.instance.cashLabel.transform.position - new Vector3(0f, 60f, 0f));

		// The flying value appears even on an inactive pan; only the callback needs an active pan.
		if (activePan && _panCakeRemoveCallback != null)
			_panCakeRemoveCallback(panCakeVo);
	}

	private void OnEndPancakeDrag()
	{
		if (panCake.visible && panCake.IsDrag) 
		{
			float dragAngle = panCake.dragAngle;
			float dragDistance = panCake.dragDistance;

			// Drags no longer than minDragDist put the pancake back and count as a click.
			if (dragDistance > minDragDist) 
			{
				// Angle windows: between 46 and 134 or below 44 removes with false, and above 136
				// removes with true unless the tutorial is on the serving step; the narrow gaps at
				// 44 to 46 and 134 to 136 just put the pancake back.
				if ((dragAngle > 46f && dragAngle < 134f) || dragAngle < 44f) 
				{
					panCake.RemovePanCake(false);
				}
				else if (dragAngle > 136f && (TutorialManager.isActive == false || TutorialManager.currentStep != TutorialStep.PAN_SERVE))
				{
					panCake.RemovePanCake(true);
				} 
                else
                {
					panCake.EndDragCake();
				}
			} 
            else 
			{
				panCake.EndDragCake();
				OnPanCakeClick();
			}
		}
	}

	#endregion EVENTS

	#region FILL_DELAY

	private void StopFillDelay()
	{
		if (fillTween != null) 
		{
			fillTween.Kill();
			fillTween = null;
		}
	}
	
	private void StartFillDelay()
	{
		if (autoFill) 
		{
			StopFillDelay();
			// Float Random.Range picks a delay between minFillDelay and maxFillDelay.
			fillTween = DOVirtual.DelayedCall(UnityEngine.Random.Range(minFillDelay, maxFillDelay), FillPanCake);
		}
	}

	private void FillPanCake()
	{
		StopFillDelay();
		// Set on each fill, so overheats of this pancake reach panCakeOverheatCallback.
		panCake.OnPanCakeOverHeat = OnPanCakeOverHeat;

		// A fill costs 8 dough; with less dough, or on an inactive pan, nothing is filled and no
		// add callback runs.
		if(activePan && ClientDataVo.userData.dough >= 8)
        {
			ClientDataVo.userData.dough -= 8;
			panCake.FillPan();
			
			if(_panCakeAddCallback != null)
				_panCakeAddCallback();
		}
	}

	#endregion FILL_DELAY

	#region GETTERS_SETTERS
	
	public int index {get{return _index;}}

	public bool activePan 
	{ 
		set
		{
			if (_activePan != value) 
			{
				_activePan = value;

				// A locked pan cannot be activated; the stored flag is forced back to false.
				if(isLocked)
                {
					_activePan = false;
                }
				else if(!activePan)
                {
					// Deactivating a pan resets its pancake.
					panCake.ResetPanCake();
                }
			}
		} 

		get 
		{
			return (_activePan && !isLocked);
		}
	}

	public bool isLocked
    {
        get
        {
			return (index > ClientDataVo.userData.activePans);
		}
    }

	public Action<PanCakeVo> panCakeRemoveCallback {set{_panCakeRemoveCallback = value;} get{return _panCakeRemoveCallback;}}
	public Action panCackeAddCallback {set{_panCakeAddCallback = value;} get{return _panCakeAddCallback;}}

	public bool isFrying
    {
		get
		{
			// A pending fill delay also counts as frying.
			return !isLocked && _activePan && panCake != null && (panCake.isFrying || fillTween != null);
		}
	}

	public bool pause
    {
		set
		{
			if(!isLocked)
			{
				panCake.pause = value;
				
				if(fillTween != null)
				{
					if(value) fillTween.Pause();
					else fillTween.Play();
				}
			}
		}
	}

	public bool hided
    {
		set
		{
			if (!isLocked) 
			{
				panCake.hided = value;
			}
		}
		
		get 
		{
			return panCake.hided;
		}
	}

	public bool freeze
    {
		set
		{
			panCake.freeze = value;
		}
		
		get 
		{
			return panCake.freeze;
		}
	}

	public bool isAnimationRunning
    {
        get
        {
			return panCake.isFilling || panCake.isMoving || panCake.isRotating;
		}
    }

	/// <summary>
	/// Time of removed pancakes plus that of the pancake now on the pan.
	/// </summary>
	public float overheatDuration{get{return _overheatDuration + panCake.overheatDuration;}}

	public int panImage
    {
		set
		{
			panIcon.Show(value);
		}
	}

	public StatItemVo stats
	{
		set
		{
			panCake.stats = value;
		}
	}

	#endregion GETTERS_SETTERS
}
