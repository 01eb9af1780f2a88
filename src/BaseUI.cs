/*
 * Holds ChildrenParseResult, returned by OnChildParse overrides, and a four-field uint struct.
 */
using UnityEngine;
using DG.Tweening;

public enum ChildrenParseResult{
	SKIP,
	CONTINUE,
	BREAK
}

internal struct ABCDStruct{
	public uint A;
	public uint B;
	public uint C;
	public uint D;
}
