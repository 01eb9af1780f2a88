/*
 * One inspection indicator made of a type icon, a value display and an alert animation. Raising
 * the value plays a sound and the alert, and on the step where it first reaches 1 the penalty is
 * taken from the player's cash and shown as a flying value. The penalty stays readable afterwards
 * for the day's totals.
 */
using UnityEngine;

public class InspectorIndicatorUI : ClipUI
{
	#region FIELDS
	private DayEventTypeUI indicatorType;
	private InspectorIndicatorValue indicatorValue;
	AnimationClip alertIcon;
	#endregion FIELDS

	#region OVERRIDE_METHODS
	protected override void OnInit()
	{
		base.OnInit ();
		// The alert starts stopped and hidden and is shown only while InspectorAlert plays it.
		alertIcon.Stop ();
		alertIcon.visible = false;
		alertIcon.animationCompleteCallback = OnAlertComplete;
	}
	
	protected override ChildrenParseResult OnChildParse(Transform child, int index)
	{
		switch(child.name)
		{
			case "IndicatorValue":
				indicatorValue = ClipUI.AddComponent<InspectorIndicatorValue>(child);
				return ChildrenParseResult.CONTINUE;
			case "InspectionType":
				indicatorType = ClipUI.AddComponent<DayEventTypeUI>(child);
			    return ChildrenParseResult.CONTINUE;
            case "AlertIcon":
                alertIcon = ClipUI.AddComponent<AnimationClip>(child);
                return ChildrenParseResult.CONTINUE;
        }
        return base.OnChildParse(child, index);
	}
	#endregion OVERRIDE_METHODS

	public DayEventType type
    {
        get
        {
            return indicatorType.type;
        }

        set
        {
            indicatorType.type = value;
        }
    }

    public float value
    {
        get
        {
            return indicatorValue.value;
        }
        set
        {
            float currentValue = indicatorValue.value;
            // The value display caps the stored value at 1, while the checks below use the
            // incoming value.
            indicatorValue.value = value;

            // Charged only on the step that crosses 1, so further raises of a full indicator
            // charge nothing but still play the sound and alert.
            if(currentValue < 1 && value >= 1) 
			{
				ClientDataVo.userData.cash -= penalty;
				EffectManager.instance.CreateFlyingValueEffect("-" + penalty.ToString() + Locale.currency_sign, Color.red, 1f, transform.position, EffectManager.instance.cashLabelPosition);
			}
            if(value > currentValue) 
            {
                AudioManager.PlaySound(SoundType.INSPECTOR_INCREASE_VALUE);
                InspectorAlert();
            }
        }
    }

    private void InspectorAlert()
    {
        alertIcon.visible = true;
        alertIcon.Play("AlertIndicator");
    }

    private void OnAlertComplete()
    {
        alertIcon.Stop();
        alertIcon.visible = false;
    }

	public int penalty
    {
        get
        {
            // Nonzero only at full value: 20 for city id 1 and 100 for any other city.
            if(value >= 1) 
			{
                if (ClientDataVo.userData.city.id == 1) return 20;
                else return 100;
            }
			else return 0;
        }
    }

    #region EVENTS
    #endregion EVENTS

    #region METHODS
    #endregion METHODS

    #region GETTERS_SETTERS
    #endregion GETTERS_SETTERS
}
