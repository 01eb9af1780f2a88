/*
 * Moves a non-interactive slider back and forth between 0 and 1 at 1.6 per second while it is
 * visible, unpaused and not frozen. Zones found under the HandleSlideArea child turn the current
 * value into a SliderZone. StartRunning resets the value and shows the slider. StopRunning hides
 * it and FreezeRunning holds it, and both return the zone at that moment.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PanSliderUI : ClipUI {
	private Slider guiSlider;
	
	private bool decreasing;
	
	private int _panIndex;
	
	private bool _paused;
	
	private float speedMultiplier = 1.6f;
	
	private bool _freezed;
	
	private List<SliderZoneUI> zoneList = new List<SliderZoneUI>();
	
	protected override void OnInit() {
		base.OnInit();
		guiSlider = GetComponent<Slider>();
		guiSlider.interactable = false;
		
		InitSliderZones();
	}
	
	private void InitSliderZones() {
		Transform handleSlideArea = null;
		
		for (int i = 0; i < transform.childCount; i++) {
			if(transform.GetChild(i).name == "HandleSlideArea") {	
				handleSlideArea = transform.GetChild(i);	
				break;
			}
		}
		
		Transform child;
		// Expects a child named HandleSlideArea.
		for (int i = 0; i < handleSlideArea.childCount; i++) {
			child = handleSlideArea.GetChild(i);
			if(child.name.Contains("Zone") && child != null) {
				SliderZoneUI zone = AddComponent<SliderZoneUI>(child);
				zoneList.Add(zone);
				// Each zone turns its bounds into slider values, using the area's width and the
				// slider's maxValue.
				zone.CalculateZoneValue(handleSlideArea.GetComponent<RectTransform>(), guiSlider.maxValue);
			}
		}
	}
	
	protected override void OnUpdate() {
		base.OnUpdate();
		
		if(!paused && visible && guiSlider != null && !_freezed) {
			if(decreasing) {
				// One sweep takes about 1/1.6 = 0.625 s; the Slider clamps any overshoot past 0 or
				// 1.
				guiSlider.value -= Time.deltaTime * speedMultiplier;
				if(guiSlider.value <= 0f) {
					decreasing = false;
				}
			} else {
				guiSlider.value += Time.deltaTime * speedMultiplier;
				if(guiSlider.value >= 1f) {
					decreasing = true;
				}
			}
		}
	}
	
	public int panIndex { get { return _panIndex; } }
	
	public void StartRunning(int panIndex) {
		_freezed = false;
		_panIndex = panIndex;
		// The direction flag is not reset, so the handle continues the way it was last moving.
		guiSlider.value = guiSlider.minValue;
		visible = true;
	}
	
	public SliderZone StopRunning() {
		visible = false;
		_freezed = false;
		
		return sliderZone;
	}
	
	public SliderZone FreezeRunning() {
		_freezed = true;
		
		return sliderZone;
	}
	
	public float sliderValue { get { return guiSlider.value; } }
	
	public SliderZone sliderZone { 
		get {
			for (int i = 0; i < zoneList.Count; i++) {
				// Bounds are strict, so a value exactly on an edge or in a gap returns NONE; the
				// first matching zone in child order wins.
				if(sliderValue > zoneList[i].minVal && sliderValue < zoneList[i].maxVal) {
					return zoneList[i].zone;		
				}
			}
			
			return SliderZone.NONE;
		}
	}
	
	public bool paused { get { return _paused; } set { _paused = value; } }
}
