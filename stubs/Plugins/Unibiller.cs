// Stand-in for the Unibill billing SDK's static API (Unibiller). No store, no network: it
// initialises at once, lists the store items, and answers every purchase unpaid (cancelled).
// Only a test's own call pays: set Unibiller.payPurchases = true, or call CompletePurchase(id).
using System;
using System.Collections.Generic;
using UnityEngine;

public class Unibiller
{
	public static event Action<UnibillState> onBillerReady;
	public static event Action<bool> onTransactionsRestored;
	public static event Action<PurchasableItem> onPurchaseCancelled;
	public static event Action<PurchasableItem> onPurchaseFailed;
	public static event Action<PurchasableItem> onPurchaseComplete;

	/// <summary>Test switch: when true, initiatePurchase completes the purchase as paid.</summary>
	public static bool payPurchases;

	private static readonly PurchasableItem[] items = new PurchasableItem[]
	{
		new PurchasableItem("12", "3 VIP cards"),
		new PurchasableItem("13", "12 VIP cards"),
		new PurchasableItem("14", "25 VIP cards"),
		new PurchasableItem("15", "50 VIP cards"),
		new PurchasableItem("16", "600 VIP cards")
	};

	private static readonly Dictionary<string, int> purchaseCounts = new Dictionary<string, int>();

	public static PurchasableItem[] AllPurchasableItems
	{
		get { return items; }
	}

	public static UnibillError[] Errors
	{
		get { return new UnibillError[0]; }
	}

	public static void Initialise()
	{
		Debug.Log("[Unibiller] Initialise: " + items.Length + " items");
		if (onBillerReady != null)
		{
			onBillerReady(UnibillState.SUCCESS);
		}
	}

	public static PurchasableItem GetPurchasableItemById(string unibillPurchasableId)
	{
		foreach (PurchasableItem item in items)
		{
			if (item.Id == unibillPurchasableId)
			{
				return item;
			}
		}
		Debug.Log("[Unibiller] Unknown item: " + unibillPurchasableId);
		return null;
	}

	public static int GetPurchaseCount(PurchasableItem item)
	{
		int count;
		purchaseCounts.TryGetValue(item.Id, out count);
		return count;
	}

	public static void initiatePurchase(PurchasableItem purchasable)
	{
		if (purchasable == null)
		{
			Debug.Log("[Unibiller] initiatePurchase: no such item");
			return;
		}
		Debug.Log("[Unibiller] initiatePurchase: " + purchasable.Id);
		if (payPurchases)
		{
			Complete(purchasable);
		}
		else
		{
			Debug.Log("[Unibiller] Purchase not paid: " + purchasable.Id);
			if (onPurchaseCancelled != null)
			{
				onPurchaseCancelled(purchasable);
			}
		}
	}

	/// <summary>Test call: the store reports a paid purchase of this id (listed or not).</summary>
	public static void CompletePurchase(string id)
	{
		PurchasableItem item = GetPurchasableItemById(id);
		Complete(item != null ? item : new PurchasableItem(id, id));
	}

	private static void Complete(PurchasableItem item)
	{
		int count;
		purchaseCounts.TryGetValue(item.Id, out count);
		purchaseCounts[item.Id] = count + 1;
		Debug.Log("[Unibiller] Purchase complete: " + item.Id);
		if (onPurchaseComplete != null)
		{
			onPurchaseComplete(item);
		}
	}
}
