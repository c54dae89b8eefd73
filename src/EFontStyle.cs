/*
 * Font styles with absender at zero; values after fontName2 continue from 5.
 */
using UnityEngine;


public enum EFontStyle {
	absender = 0,
	segoeui = 1,
	segouiDynaminc = 2,
	absender01 = 3,
	fontName2 = 4,
	coolvetica,
	ExoLight,
	ExoBold
}
