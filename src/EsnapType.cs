/*
 * Nine snap anchors forming a three-by-three grid, listed upper row first.
 */
using UnityEngine;

public enum EsnapType  {
	upperLeft,
	upperCenter,
	upperRight,
	middleLeft,
	middleCenter,
	middleRight,
	lowerLeft,
	lowerCenter,
	lowerRight,
}
