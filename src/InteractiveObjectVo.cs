/*
 * Records a clip's parent and sibling index when it is created, so RestoreClip can put the clip
 * back in the same place after it has been moved under another parent.
 */
using UnityEngine;

public class InteractiveObjectVo
{
	private ClipUI _clip;

	private int _defSiblingIndex;

	private Transform _clipParent;

	public InteractiveObjectVo(ClipUI clip)
	{
		_clip = clip;
		_defSiblingIndex = _clip.transform.GetSiblingIndex();
		_clipParent = _clip.transform.parent;
	}

	public void RestoreClip()
	{
		_clip.transform.SetParent(_clipParent);
		_clip.transform.SetSiblingIndex(_defSiblingIndex);
	}

}
