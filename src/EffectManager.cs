/*
 * Lazily created singleton that spawns floating text labels under effectContainer and gives target
 * points 60 units below the cash label and the dough bar.
 */
using UnityEngine;

public class EffectManager {

	private static EffectManager _instance;

	public ClipUI cashLabel;
	public ClipUI doughBar;

	public Transform effectContainer;

	public void CreateFlyingValueEffect (string label, Color color, float duration, Vector3 from, Vector3 to, System.Action onComplete = null) {
		GameObject effectGO = GameObject.Instantiate (Resources.Load<GameObject>("Prefabs/LabelEffect"));
		FlyingLabelEffect effect = ClipUI.AddComponent<FlyingLabelEffect> (effectGO);
		// text and color are assigned only after Init, because their setters go through the
		// LabelUI that FlyingLabelEffect.OnInit creates.
		effect.Init ();
		effect.text = label;
		effect.color = color;
		effectGO.transform.SetParent(effectContainer);
		effectGO.transform.position = from;
		effect.StartEffect (duration, to, onComplete);
	}

	public static EffectManager instance {
		get {
			if (_instance == null) {
				instance = new EffectManager ();
			}
			return _instance;
		}
		set {
			_instance = value;
		}
	}

	public Vector3 cashLabelPosition {
		get {
			return cashLabel.transform.position - new Vector3 (0, 60, 0);
		}
	}

	public Vector3 doughBarPosition {
		get {
			return doughBar.transform.position - new Vector3 (0, 60, 0);
		}
	}
}
