/*
 * Shop item kinds: none at zero, shopItemVipCard and shopItemWater.
 */
using UnityEngine;

public enum EShopItemType {
	none,
	shopItemVipCard,
	shopItemWater
}
