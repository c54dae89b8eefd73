/*
 * Text sizes with explicit values 1 to 7 and 4 skipped; no member is zero.
 */
using UnityEngine;

public enum ETextSize{
	mini = 1,
	small = 2,
	normal = 3,
	large = 5,
	extraLarge = 6,
	s = 7
}
