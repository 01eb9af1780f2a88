/*
 * Relays an animation-complete event to an optional assigned callback.
 */
using System;
using UnityEngine;

public class AnimationCallback : MonoBehaviour
{
	public Action completeCallback;

	public void OnAnimationComplete ()
	{
		if (completeCallback != null) {
			completeCallback ();
		}
	}
}
