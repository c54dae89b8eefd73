using UnityEngine;

/// <summary>
/// On the shop item prefabs: shows the item's name, price and quantity and hands the item to the
/// ShopBuyButton (or AdColonyButton, tapJoyButton) below it.
/// </summary>
public class ShopItemUI : MonoBehaviour
{
	public TextMesh nameText;
	public TextMesh priceText;
	public TextMesh quantityText;

	public void SetupItem(ShopItem item)
	{
		// Each text is optional: the free items show no price.
		if (nameText != null)
		{
			nameText.text = item.GetName();
		}

		if (priceText != null)
		{
			priceText.text = item.GetPrice().ToString();
		}

		if (quantityText != null)
		{
			quantityText.text = item.quantity.ToString();
		}

		GetComponentInChildren<ShopBuyButton>().thisItem = item;
	}
}
