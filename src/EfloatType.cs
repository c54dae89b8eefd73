/*
 * Float modes: none at zero, then floatLeft and floatRight.
 */
using UnityEngine;

public enum EfloatType {
	none,
	floatLeft,
	floatRight
}
