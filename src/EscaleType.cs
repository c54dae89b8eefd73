/*
 * Scale directions; tempScript chooses and handles only the four single-axis values.
 */
using UnityEngine;

public enum EscaleType {
	none,
	scaleXUp,
	scaleYUp,
	scaleXYUp,
	scaleXDown,
	scaleYDown,
	scaleXYDown
}
