/*
 * Four scale modes numbered 0 to 3, with none first.
 */
using UnityEngine;

public enum TempSclale {
	none,
	retainAspectRatio,
	retainAspectRatioCrop,
	retainAspectRatioCropToCenter
}
