/*
 * Child layout modes: none, three horizontal and three vertical alignments.
 */
using UnityEngine;

public enum ELayuotChildren  {
	none,
	leftHorizontal,
	centerHorizontal,
	rightHorizontal,
	upVertical,
	centerVertical,
	downVertical
}
