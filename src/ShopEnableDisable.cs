/*
 * Suppresses interstitials and banners while this object is active, and publishes that state
 * through shopEnabled.
 */
using UnityEngine;

public class ShopEnableDisable : MonoBehaviour {
	public static bool shopEnabled = false;
	void OnEnable()
	{
		AdManager.canShowInterstitial = false;
		AdManager.HideAllBanners();
		shopEnabled = true;
	}

	void OnDisable()
	{
		AdManager.canShowInterstitial = true;
		AdManager.TryShowBanner();
		shopEnabled = false;
	}
}
