/*
 * Twelve texture layout styles numbered 0 to 11; tempScript passes none, the zero default.
 */
using UnityEngine;

public enum ETextureStyle {
	none,
	v2_retainAspectRatio,
	v2_retainAspectRatioCrop,
	v2_retainAspectRatioCropToCenter,
	streachToRatio,
	forceRatioStreachToFillParent,
	streachToNearestRatio,
	streachToFitRatio,
	tile,
	tileToFitParent,
	tileX,
	autoFil
}
