/*
 * Holds the view shown in place of the active quest; it adds no behaviour to ClipUI.
 */
using UnityEngine;

public class InactiveQuestUI : ClipUI
{
	protected override void OnInit()
	{
		base.OnInit();
	}
}
