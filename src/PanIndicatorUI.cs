/*
 * Shows frying progress as a sprite frame and a color band. stateValue picks a frame from the
 * SpriteHolder's sprites and tints the image yellow below 0.4, green from 0.4 up to 0.6, and red
 * from 0.6. isYellow, isGreen and isRed read the same bands, and the indicator is hidden on Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanIndicatorUI : ClipUI {
	public const float colorEgde1 = 0.40f;
	public const float colorEgde2 = 0.6f;
	
	public const float perfectEdge = 0.450F;
	
	private Color greenColor = Color.green;
	private Color redColor = Color.red;
	private Color yellowColor = Color.yellow;
	
	private Sprite[] spriteArray;
	
	private Image imageRenderer;
	
	private float _stateValue;
	public float stateValue {
		get {
			return _stateValue;
		}
		set {
			// Values above 1 are ignored, keeping the previous frame and color.
			if(value <= 1f) {
				// With 11 frames, 0.5 gives frame 5; any result of 0 or less becomes 1, so frame 0
				// is never shown.
				_stateValue = value; int frameIndex = (int)((totalFrames - 1) * _stateValue);
				if(frameIndex <= 0) {
					frameIndex = 1;
				}
				imageRenderer.sprite = spriteArray[frameIndex];
				
				Color color = imageRenderer.color;
				
				if(_stateValue < colorEgde1) {
					color = yellowColor;
				} else if (_stateValue >=  colorEgde1 && _stateValue < colorEgde2) {
					color = greenColor;
				} else {
					color = redColor;
				}
				
				imageRenderer.color = color;
			}
		}
	}
	
	public bool isYellow { get { if(_stateValue < colorEgde1) { return true; } return false; } }
	public bool isGreen { get { if(_stateValue >= colorEgde1 && _stateValue < colorEgde2) { return true; } return false; } }
	public bool isRed { get { if(_stateValue >= colorEgde2) { return true; } return false; } }
	
	protected override void OnAwake () {
		base.OnAwake ();
		visible = false;
	}
	
	protected override void OnInit() {
		base.OnInit();
		imageRenderer = GetComponent<Image>();
		spriteArray = GetComponent<SpriteHolder>().spriteArray;
	}
	
	private int totalFrames { get { return spriteArray == null ? 0 : spriteArray.Length; } }
	
	protected override void OnDestroy() {
		spriteArray = null;
		
		base.OnDestroy();
	}
}
