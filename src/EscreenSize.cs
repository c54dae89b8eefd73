/*
 * Six screen kinds numbered 0 to 5, from home to popup.
 */
using UnityEngine;

public enum EscreenSize{
	home,
	play,
	shop,
	player,
	settings,
	popup
}
