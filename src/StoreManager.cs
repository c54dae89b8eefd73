/*
 * Wraps Unibiller for the game. Init subscribes the callbacks once and starts the biller; the
 * callbacks set isReady and pass results on as this class's own events. Purchase works only once
 * ready and otherwise fires PurchaseFailedEvent at once. A completed purchase raises a saved
 * counter, sends two analytics events, turns off ads, awards VIP cards by item id, shows a popup
 * and refreshes player info before PurchaseSucceededEvent fires.
 */
using UnityEngine;
using EventExtensions;

public static class StoreManager
{
	public static bool isReady;

	/// <summary>
	/// Lets Init run again while not ready without adding the handlers twice.
	/// </summary>
	private static bool isListening;

	public static bool loggingEnabled = true;

	public static event EventDelegate ReadyEvent;

	public static event EventDelegate InitFailedEvent;

	public static event EventDelegate<string> PurchaseSucceededEvent;

	public static event EventDelegate<string> PurchaseCancelledEvent;

	public static event EventDelegate<string> PurchaseFailedEvent;

	public static event EventDelegate<bool> RestoreCompletedEvent;

	public static void Init ()
	{
		if (!isReady) {
			if (!isListening) {
				Unibiller.onBillerReady += onBillerReady;
				Unibiller.onTransactionsRestored += onTransactionsRestored;
				Unibiller.onPurchaseCancelled += onCancelled;
				Unibiller.onPurchaseFailed += onFailed;
				Unibiller.onPurchaseComplete += onPurchased;
				isListening = true;
			}
			// Called on every Init while isReady is false, so a failed start can be retried.
			Unibiller.Initialise ();
		}
	}

	public static void Purchase (string id)
	{
		Debug.Log ("[StoreManager] Purchase");
		if (isReady) {
			Unibiller.initiatePurchase (Unibiller.GetPurchasableItemById (id));
		} else {
			PurchaseFailedEvent.Fire (id);
		}
	}

	public static PurchasableItem[] GetAvailableItems ()
	{
		Debug.Log ("[StoreManager] GetAvailableItems");
		return Unibiller.AllPurchasableItems;
	}

	private static void onBillerReady (UnibillState state)
	{
		if (loggingEnabled) {
			Debug.Log ("[StoreManager] onBillerReady:" + state);
		}
		// SUCCESS_WITH_ERRORS counts as a failure: isReady stays false, so Purchase keeps failing
		// until a later Init succeeds.
		if (state == UnibillState.SUCCESS) {
			isReady = true;
			ReadyEvent.Fire ();
		} else if (state == UnibillState.SUCCESS_WITH_ERRORS) {
			Debug.Log ("[StoreManager] Errors:");
			foreach (string error in GetErrors ()) {
				Debug.Log (error);
			}
			InitFailedEvent.Fire ();
		} else {
			InitFailedEvent.Fire ();
		}
	}

	private static void onTransactionsRestored (bool success)
	{
		if (loggingEnabled) {
			Debug.Log ("[StoreManager] Transactions restored.");
		}
		RestoreCompletedEvent.Fire (success);
	}

	private static void AwardPoints (int num)
	{
		// The card count is passed as the third argument of ChangeGlobalScores.
		MainLoader.Instance.playerDataHolder.ChangeGlobalScores (0, 0, num);
	}

	private static void ItemPurchased (string id)
	{
		Debug.Log ("Purchased: " + id);
		int purchaseCount = SecurePrefs.GetInt ("shop.purchase_counter", 0);
		purchaseCount++;
		// The count is saved, so the third purchase ever sends "3".
		SecurePrefs.SetInt ("shop.purchase_counter", purchaseCount);
		AnalGooglePlug.SendEventtoGoogle ("Shop_purchase_counter", purchaseCount.ToString (), string.Empty, 0L);
		AnalGooglePlug.SendEventtoGoogle ("Shop_bought", id, string.Empty, 0L);
		// Ads are turned off for every purchase, whatever the id.
		AdManager.DisableAds ();
		int cards = 0;
		// Maps the ids "12" to "16" to 3, 12, 25, 50 and 600 cards. Any other id awards nothing,
		// and the popup still shows 0.
		switch (id) {
		case "12":
			AwardPoints (3);
			cards = 3;
			break;
		case "13":
			AwardPoints (12);
			cards = 12;
			break;
		case "14":
			AwardPoints (25);
			cards = 25;
			break;
		case "15":
			AwardPoints (50);
			cards = 50;
			break;
		case "16":
			AwardPoints (600);
			cards = 600;
			break;
		}
		PopupHelper.SimplePopup (string.Format ("Thanks, {0} VIP cards\nwere added to your account.", cards));
		PlayerInfoController.UpdateAll ();
	}

	private static void onPurchased (PurchasableItem item)
	{
		if (loggingEnabled) {
			Debug.Log ("[StoreManager] Purchase OK: " + item.Id);
			Debug.Log (string.Format ("[StoreManager] {0} has now been purchased {1} times.", item.name, Unibiller.GetPurchaseCount (item)));
		}
		// ItemPurchased runs before the event fires, so listeners already see the awarded cards.
		ItemPurchased (item.Id);
		PurchaseSucceededEvent.Fire (item.Id);
	}

	private static void onCancelled (PurchasableItem item)
	{
		if (loggingEnabled) {
			Debug.Log ("[StoreManager] Purchase cancelled: " + item.Id);
		}
		PurchaseCancelledEvent.Fire (item.Id);
	}

	private static void onFailed (PurchasableItem item)
	{
		if (loggingEnabled) {
			Debug.Log ("[StoreManager] Purchase failed: " + item.Id);
		}
		PurchaseFailedEvent.Fire (item.Id);
	}

	public static string[] GetErrors ()
	{
		UnibillError[] errors = Unibiller.Errors;
		string[] result = new string[errors.Length];
		for (int i = 0; i < result.Length; i++) {
			result [i] = errors [i].ToString ();
		}
		return result;
	}
}
