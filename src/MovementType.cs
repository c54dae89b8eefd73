/*
 * Movement kinds: none at zero, then vertical, horisontal and circle.
 */
using UnityEngine;

public enum MovementType {
	none,
	vertical,
	horisontal,
	circle
}
