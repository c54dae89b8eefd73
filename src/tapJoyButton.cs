using UnityEngine;

/// <summary>
/// A marker subclass with no behaviour of its own beyond ShopBuyButton.
/// </summary>
public class tapJoyButton : ShopBuyButton {
	
}
