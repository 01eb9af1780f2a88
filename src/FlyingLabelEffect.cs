/*
 * Text label effect that tweens to a target position, fades out at the end, then runs an optional
 * callback and calls Destroy.
 */
using UnityEngine;
using DG.Tweening;

public class FlyingLabelEffect : EffectUI {

	private System.Action onComplete;
	private LabelUI label;

	protected override void OnInit () {
		base.OnInit ();
		label = AddComponent<LabelUI> (gameObject);
	}

	public Color color {
		get {
			return label.textColor;
		}
		set {
			label.textColor = value;
		}
	}

	public string text {
		get {
			return label.labelText;
		}
		set {
			label.labelText = value;
		}
	}

	public void StartEffect (float duration, Vector3 to, System.Action onComplete) {
		this.onComplete = onComplete;
		Sequence seq = DOTween.Sequence ();
		seq.Append (transform.DOMove (to, duration).OnComplete (OnMoveComplete));
		// The fade is inserted 0.2 seconds before the sequence ends, so with duration 1 it runs
		// from 0.8 to 1.0.
		seq.Insert(seq.Duration (true)-0.2f, DOTween.ToAlpha (()=> label.textColor, x=> label.textColor = x, 0, 0.2f));
	}

	private void OnMoveComplete () {
		if (onComplete != null) {
			onComplete ();
		}
		Destroy (0);
	}
}
