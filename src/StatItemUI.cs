/*
 * One stat row that shows the current value on a base slider and compares it with another value. A
 * better slider appears for gains and a worse slider for losses. A label shows the difference as a
 * percentage, coloured normal, good or bad. The row's stat type comes from the number after the
 * first underscore in its object name.
 */
using UnityEngine;

public class StatItemUI : ClipUI {

    private SliderUI worseSlider;
    private SliderUI betterSlider;
    private SliderUI slider;
    private LabelUI valueLabel;
    private float _currentValue;
    private StatsType _type;

    /// <summary>
    /// UpdateLabel compares the colour against normalColor to choose the unsigned format.
    /// </summary>
    Color normalColor = new Color(0.2156863f, 0.4313726f, 0.5019608f);
    Color goodColor = new Color(0.5333334f, 0.8235294f, 0.1882353f);
    Color badColor = new Color(0.8588235f, 0.2588235f, 0.2274510f);

	public StatItemUI () {

	}

    protected override void OnInit() {
        base.OnInit();
        _type = (StatsType)int.Parse(name.Split('_')[1]);
    }

    protected override ChildrenParseResult OnChildParse(Transform child, int index) {
        switch (child.name) {
            case "ValueLabel":
                valueLabel = ClipUI.AddComponent<LabelUI>(child);
                return ChildrenParseResult.CONTINUE;
            case "WorseSlider":
                worseSlider = ClipUI.AddComponent<SliderUI>(child);
                return ChildrenParseResult.CONTINUE;
            case "BetterSlider":
                betterSlider = ClipUI.AddComponent<SliderUI>(child);
                return ChildrenParseResult.CONTINUE;
            case "Slider":
                slider = ClipUI.AddComponent<SliderUI>(child);
                return ChildrenParseResult.CONTINUE;
        }
        return base.OnChildParse(child, index);
    }

    #region getters & setters
    
    public float currentValue {
        get { return _currentValue; }
        set { _currentValue = value; }
    }

    public void Compare(float othertValue) {
        // Uses exact float equality, so any tiny difference falls into one of the other branches.
        if (othertValue == _currentValue) {
            worseSlider.visible = false;
            betterSlider.visible = false;
            slider.value = _currentValue;
            UpdateLabel(normalColor, _currentValue);
        } else if (_currentValue < othertValue) {
            worseSlider.visible = false;
            betterSlider.visible = true;
            slider.value = _currentValue;
            betterSlider.value = othertValue;
            UpdateLabel(goodColor, othertValue - _currentValue);
        } else if (_currentValue > othertValue) {
            worseSlider.visible = true;
            betterSlider.visible = false;
            slider.value = othertValue;
            worseSlider.value = _currentValue;
            // The difference is negative here; for example, current 0.75 and other 0.25 give -0.5,
            // shown as "-50%".
            UpdateLabel(badColor, othertValue - _currentValue);
        }
    }

    /// <summary>
    /// Values are fractions shown as whole percentages truncated toward zero, so 0.257 becomes 25.
    /// Normal colour prints the value without a sign, while a positive difference gets a "+" (0.5
    /// gives "+50%"). A zero value with a non-normal colour leaves the label text unchanged.
    /// </summary>
    void UpdateLabel(Color color, float value) {
        valueLabel.textColor = color;
        if (color == normalColor || value < 0f)
            valueLabel.labelText = ((int)(value*100f)).ToString()+"%";
        else if (value > 0f)
            valueLabel.labelText = "+"+((int)(value*100f)).ToString()+"%";
    }

    public StatsType type {
        get { return _type; }
    }
    
    #endregion 
}
