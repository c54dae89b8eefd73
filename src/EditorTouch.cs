/*
 * Holds a Vector2 position and a TouchPhase, the same two fields a touch has.
 */
using UnityEngine;

internal struct EditorTouch {
	public Vector2 position;
	public TouchPhase phase;
}
