/*
 * Builds every modal popup from prefabs held by one persistent instance and allows only one popup
 * at a time, tracked in the static activePopup. Each method checks activePopup first. When it is
 * empty, the method disables menu or gameplay input, instantiates a prefab, passes
 * PopupController.Setup the text, button labels and callbacks, and then stores the instance. The
 * callbacks destroy the popup, clear activePopup and restore input. Many methods instead close
 * whatever popup is open when called while one is showing, so they act as toggles. vipWaterConfirm
 * carries the result of the two-button confirmations back to callers.
 */
using UnityEngine;

public class PopupHelper : MonoBehaviour {
	/// <summary>
	/// Reset to false when a confirmation opens and by ClosePopup, and set true only by a
	/// confirmation's OK callback, so callers must read it after the popup closes, not when the
	/// opening method returns.
	/// </summary>
	public static bool vipWaterConfirm;
	/// <summary>
	/// Set in Start; every static method dereferences it, so calling any of them before Start has
	/// run throws a NullReferenceException.
	/// </summary>
	static PopupHelper _instance = null;
	
	/// <summary>
	/// popupBase backs the two-button prompts, popupInfo the one-button messages and popupRating
	/// the three-choice rating prompt.
	/// </summary>
	public GameObject popupBase;
	public GameObject popupRating;
	public GameObject popupInfo;
	/// <summary>
	/// Both in-house prefabs must contain a ToShopButton child, because the methods that use them
	/// configure it without a null check.
	/// </summary>
	public GameObject inHouse1;
	public GameObject inHouse2;
	/// <summary>
	/// Unity's bool conversion reads a destroyed object as false, so `!activePopup` also holds once
	/// a popup destroyed without clearing this field is gone.
	/// </summary>
	static GameObject activePopup;
	
	public Texture waterImage;
	public Texture vipImage;
	public Texture waterVipImage;
	
	void Start()
	{
		// Keeps the prefab and texture references alive across scene loads so the static methods
		// keep working after the menu scene changes.
		DontDestroyOnLoad (this);
		_instance = this;
	}
#region SomeMenus
	/// <summary>
	/// Blocks GamePlayController input rather than menu input. Resume restores it. Retreat calls
	/// LevelController.instance.Loose and sets AnalyticsOnEnable.dontSendFlag, and leaves gameplay
	/// input disabled.
	/// </summary>
	public static void PauseMenu()
	{
		if (!activePopup)
		{
			GamePlayController.inputEnabled = false;
			var popup = Instantiate(_instance.popupBase) as GameObject;
			var popupController = popup.GetComponent<PopupController>();
			popupController.Setup("Game Paused", "Resume game", "Retreat",
				delegate(Transform tr)
			{
				GamePlayController.inputEnabled = true;
				Destroy(tr.gameObject);
				activePopup = null;
			},
			delegate(Transform tr)
			{
				LevelController.instance.Loose();
				AnalyticsOnEnable.dontSendFlag = true;
				Destroy(tr.gameObject);
				activePopup = null;
			}, null);
			activePopup = popup;
		}
		else
		{
			// This branch destroys whatever popup is open, even one opened by another method, and
			// re-enables gameplay input.
			GamePlayController.inputEnabled = true;
			Destroy (activePopup);
			activePopup = null;
		}
	}
	/// <summary>
	/// OK quits the application and leaves the popup in place. Cancel closes it and restores menu
	/// input.
	/// </summary>
	public static void ExitPopup()
	{
		if (!activePopup)
		{
			MainMenuController.inputEnabled = false;
			var popup = Instantiate(_instance.popupBase) as GameObject;
			var popupController = popup.GetComponent<PopupController>();
			popupController.Setup("Do you want to quit?", "OK", "Cancel",
			delegate(Transform tr)
			{
				Application.Quit();
			},
			delegate(Transform tr)
			{
				MainMenuController.inputEnabled = true;
				Destroy(tr.gameObject);
				activePopup = null;
			}, null);
			activePopup = popup;
		}
		else
		{
			MainMenuController.inputEnabled = true;
			Destroy (activePopup);
			activePopup = null;
		}
	}
#endregion
#region AdColony
	/// <summary>
	/// Shows the reward amount last stored in AdColonyManager.lastV4VCAmount. It has no else
	/// branch, so if another popup is open the message is dropped.
	/// </summary>
	public static void AdColonyThanks()
	{
		if (!activePopup)
		{
			MainMenuController.inputEnabled = false;
			var popup = Instantiate(_instance.popupInfo) as GameObject;
			var popupController = popup.GetComponent<PopupController>();
			popupController.Setup("You've earned\n"+AdColonyManager.lastV4VCAmount+" water bottles", "OK", null,
			delegate(Transform tr)
			{
				Destroy(tr.gameObject);
				activePopup = null;
				MainMenuController.inputEnabled = true;
			}, null, null);
			activePopup = popup;	
		}
	}
	
	/// <summary>
	/// Same one-button pattern with caller-supplied text. It is also silently skipped while another
	/// popup is open.
	/// </summary>
	public static void SimplePopup(string text)
	{
		if (!activePopup)
		{
			MainMenuController.inputEnabled = false;
			var popup = Instantiate(_instance.popupInfo) as GameObject;
			var popupController = popup.GetComponent<PopupController>();
			popupController.Setup(text, "OK", null,
			delegate(Transform tr)
			{
				Destroy(tr.gameObject);
				activePopup = null;
				MainMenuController.inputEnabled = true;
			}, null, null);
			activePopup = popup;	
		}
	}
	
	/// <summary>
	/// Asks AdColony how many bottles the configured zone rewards and picks the popup from that.
	/// For example, a value of 5 gives "Watch video to earn 5 water bottles?", while 0 gives the
	/// no-videos notice.
	/// </summary>
	public static void AdColonyConfirm()
	{
		if (!activePopup)
		{
			int vc = AdColony.GetV4VCAmount(GameDataHolder.adColonyZoneID);

			// Input is disabled before branching, and both popups below restore it on their
			// buttons.
			MainMenuController.inputEnabled = false;
			if(vc != 0)
			{
				var popup = Instantiate(_instance.popupBase) as GameObject;
				var popupController = popup.GetComponent<PopupController>();
				popupController.Setup("Watch video\n to earn "+vc+" water bottles?", "OK", "Cancel",
				delegate(Transform tr)
				{
					MainMenuController.inputEnabled = true;
					// Input is restored and the ad requested before the popup is destroyed.
					AdColonyManager.ShowAd(GameDataHolder.adColonyZoneID, false, false);	
					Destroy(tr.gameObject);
					activePopup = null;
				},delegate(Transform tr)
				{
					MainMenuController.inputEnabled = true;
					Destroy(tr.gameObject);
					activePopup = null;
				}, null);
				activePopup = popup;
			}
			else
			{
				var popup = Instantiate(_instance.popupInfo) as GameObject;
				var popupController = popup.GetComponent<PopupController>();
				popupController.Setup("Sorry, currently there are\nno videos for your region.", "OK", null,
				delegate(Transform tr)
				{
					MainMenuController.inputEnabled = true;
					Destroy(tr.gameObject);
					activePopup = null;
				},null, null);
				activePopup = popup;				
			}
		}
	}
#endregion
#region NotEnough
	/// <summary>
	/// Opens the VIP-card unlock confirmation. Cancel leaves vipWaterConfirm false.
	/// </summary>
	public static void VipUnlockConfirm()
	{
		if (!activePopup)
		{
			vipWaterConfirm = false;
			MainMenuController.inputEnabled = false;
			var popup = Instantiate(_instance.popupBase) as GameObject;
			var popupController = popup.GetComponent<PopupController>();
			popupController.Setup("Do you want to unlock this level\nusing VIP cards?", "OK", "Cancel", delegate(Transform tr)
			{
				vipWaterConfirm = true;
				Destroy(tr.gameObject);
				activePopup = null;
				MainMenuController.inputEnabled = true;
			},delegate(Transform tr)
			{
				MainMenuController.inputEnabled = true;
				Destroy(tr.gameObject);
				activePopup = null;
			}, null);
			activePopup = popup;			
		}
	}
	
		/// <summary>
		/// Shares vipWaterConfirm with VipUnlockConfirm, so the flag alone does not tell which
		/// confirmation set it.
		/// </summary>
		public static void WaterSkipConfirm()
	{
		if (!activePopup)
		{
			vipWaterConfirm = false;
			MainMenuController.inputEnabled = false;
			var popup = Instantiate(_instance.popupBase) as GameObject;
			var popupController = popup.GetComponent<PopupController>();
			popupController.Setup("Do you want to skip waiting time\nusing water bottles?", "OK", "Cancel", delegate(Transform tr)
				{
					vipWaterConfirm = true;
					Destroy(tr.gameObject);
					activePopup = null;
					MainMenuController.inputEnabled = true;
				},delegate(Transform tr)
				{
					MainMenuController.inputEnabled = true;
					Destroy(tr.gameObject);
					activePopup = null;
				}, null);
			activePopup = popup;			
		}
	}
	
	/// <summary>
	/// Also turns off MainMenuController.escapeEnabled, which none of its callbacks turn back on.
	/// It uses the longer Setup overload with a shader found by name. The first callback slot is
	/// null, the second sets vipWaterConfirm and the third is empty.
	/// </summary>
	public static void VipUnlockConfirmTutorial()
	{
		if (!activePopup)
		{
			vipWaterConfirm = false;
			MainMenuController.inputEnabled = false;
			MainMenuController.escapeEnabled = false;
			var popup = Instantiate(_instance.popupBase) as GameObject;
			var popupController = popup.GetComponent<PopupController>();
			popupController.Setup("Do you want to unlock this level\nusing VIP cards?", "OK", "Cancel", 
				null,
				delegate(Transform tr)
				{
					vipWaterConfirm = true;
					Destroy(tr.gameObject);
					activePopup = null;
					MainMenuController.inputEnabled = true;
				},
				delegate(Transform tr)
				{

				},null,null,null,Shader.Find("ZensaZo/SimpleGrayscale"),null);
			activePopup = popup;			
		}
	}
#endregion
#region Rating
	/// <summary>
	/// Returns without doing anything when RatingManager.ShouldShow is false. While a popup is
	/// open, the call closes it instead, as the other toggles do.
	/// </summary>
	public static void RatingPopup()
	{
		if (!activePopup)
		{	
			if(!RatingManager.ShouldShow())
				return;
			
			// Recorded before the popup is built, so the showing counts even if the player
			// dismisses it with Not now.
			RatingManager.HasShown();
			MainMenuController.inputEnabled = false;
			var popup = Instantiate(_instance.popupRating) as GameObject;
			var popupController = popup.GetComponent<PopupController>();
			// In label order, "1-3" calls RatingManager.DontEverRate and shows ThanksPopup, "4-5"
			// calls RatingManager.Rate, and "Not now" tries an interstitial ad.
			popupController.Setup("How would you rate the game?", "1-3", "4-5", "Not now", 
			delegate(Transform tr)
			{
				RatingManager.DontEverRate();
				MainMenuController.inputEnabled = true;
				Destroy(tr.gameObject);
				activePopup = null;
				// Runs after activePopup is cleared; otherwise the destroyed popup would still be
				// assigned here and ThanksPopup's check would skip it.
				ThanksPopup();
            },
			delegate(Transform tr)
			{
				RatingManager.Rate();
				MainMenuController.inputEnabled = true;
				Destroy(tr.gameObject);
				activePopup = null;
            },
			delegate(Transform tr)
			{
				MainMenuController.inputEnabled = true;
				Destroy(tr.gameObject);
				activePopup = null;
				AdManager.TryShowInterstitial("YOUR_ADMOB_AD_UNIT_ID");
			},null,null,null,null);
			activePopup = popup;
		}
		else
		{
			MainMenuController.inputEnabled = true;
			Destroy(activePopup);
			activePopup = null;
		}
	}

	/// <summary>
	/// Shows a one-button thank-you note whose OK tries an interstitial ad.
	/// </summary>
	public static void ThanksPopup()
	{
		Debug.Log ("thanks popup");
		if (!activePopup)
		{
			MainMenuController.inputEnabled = false;
			var popup = Instantiate(_instance.popupInfo) as GameObject;
			var popupController = popup.GetComponent<PopupController>();
			popupController.Setup("Thanks!", "OK", null,
			delegate(Transform tr)
			{
				Destroy(tr.gameObject);
				activePopup = null;
				MainMenuController.inputEnabled = true;
				AdManager.TryShowInterstitial("YOUR_ADMOB_AD_UNIT_ID");
			}, null, null);
			activePopup = popup;	
		}
	}
#endregion
#region Popups
	/// <summary>
	/// Hides banners and points the prefab's ToShopButton at the water shop page, though this
	/// one-button variant offers only OK. The prefab's shop button can still navigate by itself.
	/// </summary>
	public static void PopupWater1()
	{
		if (!activePopup)
		{	
			AdManager.HideAllBanners();
			MainMenuController.inputEnabled = false;
			var popup = Instantiate(_instance.inHouse1) as GameObject;
			var popupController = popup.GetComponent<PopupController>();
			// Throws if the prefab has no ToShopButton among its children.
			ToShopButton tsb = popup.GetComponentInChildren<ToShopButton>();
			tsb.firstPage = false;
			tsb.pageGroupID = 0;
			tsb.prevPage = null;
			// The water popups target shopPages[2] and the VIP ones shopPages[1], each with
			// shopMainPage as the target.
			tsb.shopPage = ShopUIController.instance.shopPages[2];
			tsb.targetPage = ShopUIController.instance.shopMainPage;
			popupController.Setup("Water bottles allow you to skip waiting time."+System.Environment.NewLine+"You can get them for VIP cards.", "OK", null,
			delegate(Transform tr)
			{
				MainMenuController.inputEnabled = true;
				activePopup = null;
				Destroy(tr.gameObject);
			}, null, _instance.waterImage);
			activePopup = popup;
		}
		else
		{
			MainMenuController.inputEnabled = true;
			Destroy(activePopup);
			activePopup = null;
		}
	}

	/// <summary>
	/// Same as PopupWater1, but uses the VIP shop page and the VIP image.
	/// </summary>
	public static void PopupVip1()
	{
		if (!activePopup)
		{	
			AdManager.HideAllBanners();
			MainMenuController.inputEnabled = false;
			var popup = Instantiate(_instance.inHouse1) as GameObject;
			var popupController = popup.GetComponent<PopupController>();
			ToShopButton tsb = popup.GetComponentInChildren<ToShopButton>();
			tsb.firstPage = false;
			tsb.pageGroupID = 0;
			tsb.prevPage = null;
			tsb.shopPage = ShopUIController.instance.shopPages[1];
			tsb.targetPage = ShopUIController.instance.shopMainPage;
			popupController.Setup("If you have problems with a challenge,"+System.Environment.NewLine+"you can unlock another one by using VIP cards.", "OK", null,
			delegate(Transform tr)
			{
				MainMenuController.inputEnabled = true;
				activePopup = null;
				Destroy(tr.gameObject);
			}, null, _instance.vipImage);
			activePopup = popup;
		}
		else
		{
			MainMenuController.inputEnabled = true;
			Destroy(activePopup);
			activePopup = null;
		}
	}

	/// <summary>
	/// Two-button in-house popup. CLOSE restores banners and input. SHOP runs the ToShopButton
	/// configured above and then destroys the popup.
	/// </summary>
	public static void PopupVip2()
	{
		if (!activePopup)
		{	
			AdManager.HideAllBanners();
			MainMenuController.inputEnabled = false;
			var popup = Instantiate(_instance.inHouse2) as GameObject;
			var popupController = popup.GetComponent<PopupController>();
			ToShopButton tsb = popup.GetComponentInChildren<ToShopButton>();
			tsb.firstPage = false;
			tsb.pageGroupID = 0;
			tsb.prevPage = null;
			tsb.shopPage = ShopUIController.instance.shopPages[1];
			tsb.targetPage = ShopUIController.instance.shopMainPage;
			popupController.Setup("If you want to skip waiting time "+System.Environment.NewLine+"you can use water bottles bought with VIP cards.", "CLOSE", "SHOP",
			delegate(Transform tr)
			{
				// Banners come back only when the shop is not showing, because ShopEnableDisable
				// hides them while the shop is active.
				if(!ShopEnableDisable.shopEnabled)
				{
					AdManager.TryShowBanner();
				}
				MainMenuController.inputEnabled = true;
				Destroy(tr.gameObject);
				activePopup = null;
			},
			delegate(Transform tr)
			{
				MainMenuController.inputEnabled = true;
				tr.GetComponentInChildren<ToShopButton>().OnClick();
				// activePopup is not cleared in this callback; after destruction the field reads
				// as false through Unity's null check.
				Destroy(tr.gameObject);
			}, _instance.vipImage);
			activePopup = popup;
		}
		else
		{
			MainMenuController.inputEnabled = true;
			Destroy(activePopup);
			activePopup = null;
		}
	}

	/// <summary>
	/// Same flow as PopupVip2 with different text and the combined water and VIP image.
	/// </summary>
	public static void PopupVipWater()
	{
		if (!activePopup)
		{	
			AdManager.HideAllBanners();
			MainMenuController.inputEnabled = false;
			var popup = Instantiate(_instance.inHouse2) as GameObject;
			
			var popupController = popup.GetComponent<PopupController>();
			ToShopButton tsb = popup.GetComponentInChildren<ToShopButton>();
			tsb.firstPage = false;
			tsb.pageGroupID = 0;
			tsb.prevPage = null;
			tsb.shopPage = ShopUIController.instance.shopPages[1];
			tsb.targetPage = ShopUIController.instance.shopMainPage;
			popupController.Setup("If you want to play more get VIP cards or water bottles.", "CLOSE", "SHOP",
			delegate(Transform tr)
			{
				if(!ShopEnableDisable.shopEnabled)
				{
					AdManager.TryShowBanner();
				}
				MainMenuController.inputEnabled = true;
				Destroy(tr.gameObject);
				activePopup = null;
			},
			delegate(Transform tr)
			{
				MainMenuController.inputEnabled = true;
				tr.GetComponentInChildren<ToShopButton>().OnClick();
				Destroy(tr.gameObject);
			}, _instance.waterVipImage);
			activePopup = popup;
		}
		else
		{
			MainMenuController.inputEnabled = true;
			Destroy(activePopup);
			activePopup = null;
		}
	}

	/// <summary>
	/// Prompts to buy water bottles, sending BUY to the water shop page.
	/// </summary>
	public static void PopupNotEnoughWater()
	{
		if (!activePopup)
		{	
			AdManager.HideAllBanners();
			MainMenuController.inputEnabled = false;
			var popup = Instantiate(_instance.inHouse2) as GameObject;
			
			var popupController = popup.GetComponent<PopupController>();
			ToShopButton tsb = popup.GetComponentInChildren<ToShopButton>();
			tsb.firstPage = false;
			tsb.pageGroupID = 0;
			tsb.prevPage = null;
			tsb.shopPage = ShopUIController.instance.shopPages[2];
			tsb.targetPage = ShopUIController.instance.shopMainPage;
			popupController.Setup("You don't have enough water bottles."+System.Environment.NewLine+"Do you want to buy more now?", "NOT NOW", "BUY",
			delegate(Transform tr)
			{
				if(!ShopEnableDisable.shopEnabled)
				{
					AdManager.TryShowBanner();
				}
				MainMenuController.inputEnabled = true;
				Destroy(tr.gameObject);
				activePopup = null;
			},
			delegate(Transform tr)
			{
				MainMenuController.inputEnabled = true;
				tr.GetComponentInChildren<ToShopButton>().OnClick();
				Destroy(tr.gameObject);
			}, _instance.waterImage);
			activePopup = popup;
		}
		else
		{
			MainMenuController.inputEnabled = true;
			Destroy(activePopup);
			activePopup = null;
		}
	}

	/// <summary>
	/// Prompts to buy VIP cards, sending BUY to the VIP shop page.
	/// </summary>
	public static void PopupNotEnoughVips()
	{
		if (!activePopup)
		{	
			AdManager.HideAllBanners();
			MainMenuController.inputEnabled = false;
			var popup = Instantiate(_instance.inHouse2) as GameObject;
			
			var popupController = popup.GetComponent<PopupController>();
			ToShopButton tsb = popup.GetComponentInChildren<ToShopButton>();
			tsb.firstPage = false;
			tsb.pageGroupID = 0;
			tsb.prevPage = null;
			tsb.shopPage = ShopUIController.instance.shopPages[1];
			tsb.targetPage = ShopUIController.instance.shopMainPage;
			popupController.Setup("You don't have enough vip cards."+System.Environment.NewLine+"Do you want to buy more now?", "NOT NOW", "BUY",
			  delegate(Transform tr)
			  {
				if(!ShopEnableDisable.shopEnabled)
				{
					AdManager.TryShowBanner();
				}
				MainMenuController.inputEnabled = true;
				Destroy(tr.gameObject);
				activePopup = null;
			},
			delegate(Transform tr)
			{
				MainMenuController.inputEnabled = true;
				tr.GetComponentInChildren<ToShopButton>().OnClick();
				Destroy(tr.gameObject);
			}, _instance.vipImage);
			activePopup = popup;
		}
		else
		{
			MainMenuController.inputEnabled = true;
			Destroy(activePopup);
			activePopup = null;
		}
	}

	/// <summary>
	/// Closes the open popup without running its callbacks, so vipWaterConfirm is forced to false
	/// as a cancel would leave it. It does nothing when no popup is open.
	/// </summary>
	public static void ClosePopup()
	{
		if (activePopup)
		{
			vipWaterConfirm = false;
			Destroy(activePopup);
			activePopup = null;
			MainMenuController.inputEnabled = true;
			if(!ShopEnableDisable.shopEnabled)
			{
				AdManager.TryShowBanner();
			}
		}
	}
	
	public static bool PopupIsActive()
	{
		// Converts through Unity's object-to-bool operator, so a destroyed popup reports false.
		return activePopup;
	}
	#endregion
}
