// Stand-in for the game-side interstitial/banner ad manager. No network: online, an interstitial
// caches at once; shows and banners are logged. A purchase turns ads off for
// good: "ads_enabled" in SecurePrefs, which the game seeds with 0 for every player, so 0 means ads on
// and the stand-in marks a purchase with 1.
using UnityEngine;

public static class AdManager
{
	public static bool canShowInterstitial;
	public static bool interstitialCached;
	public static int lastChallengeNo;
	public static bool shouldShowFS_7;

	private static bool adsEnabled = true;

	public static void Init()
	{
		adsEnabled = SecurePrefs.GetInt("ads_enabled", 0) == 0;
		Debug.Log("[AdManager] Init, ads enabled: " + adsEnabled);
	}

	public static void CacheInterstitial(string adUnitId)
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			Debug.Log("[AdManager] Interstitial not cached: offline");
			return;
		}
		interstitialCached = true;
		Debug.Log("[AdManager] Interstitial cached: " + adUnitId);
	}

	public static void TryShowInterstitial(string adUnitId)
	{
		if (!adsEnabled || !canShowInterstitial || !interstitialCached)
		{
			Debug.Log("[AdManager] Interstitial not shown (enabled: " + adsEnabled + ", allowed: " + canShowInterstitial + ", cached: " + interstitialCached + ")");
			return;
		}
		interstitialCached = false;
		Debug.Log("[AdManager] Interstitial shown: " + adUnitId);
		CacheInterstitial(adUnitId);
	}

	public static void TryShowBanner()
	{
		if (!adsEnabled)
		{
			return;
		}
		Debug.Log("[AdManager] Banner shown");
	}

	public static void HideAllBanners()
	{
		Debug.Log("[AdManager] Banners hidden");
	}

	public static void IncrementLosesCount()
	{
		int losesCount = SecurePrefs.GetInt("GlobalLosesCnt", 0) + 1;
		SecurePrefs.SetInt("GlobalLosesCnt", losesCount);
		Debug.Log("[AdManager] Loses: " + losesCount);
	}

	public static void DisableAds()
	{
		adsEnabled = false;
		SecurePrefs.SetInt("ads_enabled", 1);
		SecurePrefs.Save();
		Debug.Log("[AdManager] Ads disabled");
	}
}
