/*
 * Gender values 0 and 1; Player compares its int sex field with them.
 */
using UnityEngine;

public enum Gender {
	Male = 0,
	Female = 1
}
