/*
 * Easing kinds, none at zero, then three named easing curves.
 */
using UnityEngine;

public enum EEasingType {
	none,
	CubicEaseOut,
	QuintEaseInOut,
	QuadEaseInOut
}
