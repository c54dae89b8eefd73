/*
 * List directions: vertical is explicitly zero and horizontal follows as one.
 */
using UnityEngine;

public enum ElistType {
	vertical=0,
	horizontal
}
