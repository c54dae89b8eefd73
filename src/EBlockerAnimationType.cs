/*
 * Animation kinds: none (the zero default), rotate, rotateAround and move.
 */
using UnityEngine;

public enum EBlockerAnimationType {
	none,
	rotate,
	rotateAround,
	move
}
