/*
 * Declares no members of its own, so a tap runs ShopBuyButton's OnClick unchanged.
 */
using UnityEngine;

public class AdColonyButton : ShopBuyButton
{

}
