/*
 * Two stretch modes: none, the zero default, and stretchY.
 */
using UnityEngine;

public enum EStretchType {
	none,
	stretchY
}
