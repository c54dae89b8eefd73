/*
 * Two layout directions: horizontal at zero and vertical at one.
 */
using UnityEngine;

public enum LayoutType {
	horizontal,
	vertical
}
