/*
 * Item kinds: none at zero, then water, vipCard and ball.
 */
using UnityEngine;

public enum EItemType {
	none,
	water,
	vipCard,
	ball
}
