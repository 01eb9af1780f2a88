/*
 * Sets a slider zone's kind from its object name (Green, or Red/Yellow with Left, otherwise Right)
 * and converts its horizontal extent into a range of slider values.
 */
using UnityEngine;

public class SliderZoneUI : ClipUI {
	private SliderZone _zone;
	
	private float _minVal;
	private float _maxVal;
	
	protected override void OnInit() {
		base.OnInit();
		if(name.Contains("Green")) {
			_zone = SliderZone.GREEN;
		} else if(name.Contains("Red")) {
			if(name.Contains("Left")) {	
				_zone = SliderZone.RED_LEFT;
			} else {
				_zone = SliderZone.RED_RIGHT;
			}
		} else if(name.Contains("Yellow")) {
			if(name.Contains("Left")) {	
				_zone = SliderZone.YELLOW_LEFT;
			} else {
				_zone = SliderZone.YELLOW_RIGHT;
			}
		}
	}
	
	public void CalculateZoneValue(RectTransform handleRect, float maxValue) {
		// Area 200 wide with pivot 0.5, zone at x=0 and 40 wide with pivot 0.5: min = 0 - 20 + 100
		// = 80; if width is 40, max = 120, which scales to 0.4 and 0.6 for maxValue 1.
		_minVal = transform.localPosition.x - (rectTransform.sizeDelta.x * rectTransform.pivot.x) + (handleRect.sizeDelta.x*handleRect.pivot.x);
		_maxVal = _minVal + width;
		_minVal = _minVal * maxValue/handleRect.sizeDelta.x;
		_maxVal = _maxVal * maxValue/handleRect.sizeDelta.x;
	}
	
	public SliderZone zone { get { return _zone; } }
	public float minVal { get { return _minVal; } }
	public float maxVal { get { return _maxVal; } }
}
