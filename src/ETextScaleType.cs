/*
 * Text scaling modes none, scaleX, scaleY and scaleXY, numbered 0 to 3.
 */
using UnityEngine;

public enum ETextScaleType {
	none,
	scaleX,
	scaleY,
	scaleXY
}
