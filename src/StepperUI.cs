/*
 * A numeric stepper with up and down buttons and a label, holding an integer kept within the min
 * and max limits. Every change, whether from the buttons or the stepValue setter, goes through
 * CheckLimit. CheckLimit clamps the value, refreshes the buttons and fires the increased or
 * decreased hook only when the value actually moved. Callers set the label text separately.
 */
using UnityEngine;

public class StepperUI : ClipUI {

	private int _stepValue = 0;
	private LabelUI label;
    private ButtonUI upBtn;
    private ButtonUI downBtn;

    public System.Action valueIncreasedCallback;
    public System.Action valueDecreasedCallback;

    private bool _isEnabled;
    /// <summary>
    /// By default the range is unbounded. Each limit property refuses a value that would cross the
    /// other limit.
    /// </summary>
    protected int _maxStepValue = int.MaxValue;
	protected int _minStepValue = int.MinValue;

	public StepperUI () {

	}

	protected override void OnInit() {
		base.OnInit ();
		// UpBtn and DownBtn must already have been parsed as children when this runs.
		upBtn.clickCallback = OnUpClicked;
		downBtn.clickCallback = OnDownClicked;
	}

	protected override ChildrenParseResult OnChildParse (Transform child, int index) {
		if (child.name == "UpBtn") { 
			upBtn = ClipUI.AddComponent<ButtonUI> (child);
			return ChildrenParseResult.CONTINUE;
		} else if (child.name == "DownBtn") { 
			downBtn = ClipUI.AddComponent<ButtonUI> (child);
			return ChildrenParseResult.CONTINUE;
		} else if (child.name == "Label") { 
			label = ClipUI.AddComponent<LabelUI> (child);
			return ChildrenParseResult.CONTINUE;
		}
		return base.OnChildParse (child, index);
	}

    private void OnUpClicked() {
        CheckLimit(_stepValue+1);
    }

    private void OnDownClicked() {
        CheckLimit(_stepValue-1);
    }

    protected virtual void OnValueIncreased() {
        if (valueIncreasedCallback != null)
            valueIncreasedCallback();
    }

    protected virtual void OnValueDecreased() {
        if (valueDecreasedCallback != null)
            valueDecreasedCallback();
    }

    private void CheckButtons() {
        // _isEnabled starts false, so button states are left alone until isEnabled is set to true.
        if (isEnabled) {
            if (_stepValue >= _maxStepValue)
                upBtn.isEnabled = false;
            else
                upBtn.isEnabled = true;

            if (_stepValue <= _minStepValue)
                downBtn.isEnabled = false;
            else
                downBtn.isEnabled = true;
        }
    }

    /// <summary>
    /// For example, with a range of 0 to 5 and a value of 5, pressing up gives 6, which is clamped
    /// back to 5. Nothing changes and no hook fires. Pressing down from 5 gives 4 and fires the
    /// decreased hook.
    /// </summary>
    private void CheckLimit(int newValue) {
        if (newValue > _maxStepValue)
            newValue = _maxStepValue;
        if (newValue < _minStepValue)
            newValue = _minStepValue;
        int prevStep = _stepValue;
        _stepValue = newValue;
        CheckButtons();
        if (_stepValue > prevStep)
            OnValueIncreased();
        else if (_stepValue < prevStep)
            OnValueDecreased();
    }

    #region getters & setters

    public int stepValue { 
        get { return _stepValue; } 
        set { CheckLimit(value); }
    }


	public string labelText {
		get { return label.labelText; }
		set { label.labelText = value; }
	}

    public int maxStepValue {
        get { return _maxStepValue; }
        set { 
            // A max below the current min is ignored. Lowering the max beneath the current value
            // pulls the value down through CheckLimit, which fires the decreased hook.
            if (value >= minStepValue) { 
                _maxStepValue = value; 
                if (_stepValue > _maxStepValue)
                    CheckLimit(_maxStepValue);
            }
        }
    }

	public int minStepValue {
		get { return _minStepValue; }
		set { 
			// A min above the current max is ignored. Raising the min above the current value
			// pushes the value up and fires the increased hook.
			if (value <= _maxStepValue) { 
				_minStepValue = value; 
				if (_stepValue < _minStepValue)
					CheckLimit(_minStepValue);
			}
		}
	}

    public bool isEnabled {
        get { return _isEnabled; }
        set {
            // When enabled, each button is enabled according to the limits; when disabled, both
            // buttons are switched off.
            _isEnabled = value;
            if (_isEnabled)
                CheckButtons();
            else {
                upBtn.isEnabled = false;
                downBtn.isEnabled = false;
            }
        }
    }

	#endregion
	}
