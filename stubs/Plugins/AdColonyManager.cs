// Stand-in for the game-side AdColony wrapper (rewarded videos for water bottles) around the
// AdColony SDK stand-in: keeps the configuration and passes the video's callbacks to the game.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AdColonyManager
{
	public delegate void RewardCallback(bool success, string currencyName, int amount);

	public static int lastV4VCAmount;
	public static Action onFinishedCB;
	public static Action onStartedCB;

	private static string appVersion;
	private static string appId;
	private static List<string> zoneIds = new List<string>();
	private static RewardCallback rewardCallback;

	public static void SetAppVersion(string version)
	{
		appVersion = version;
	}

	public static void SetAppID(string id)
	{
		appId = id;
	}

	public static void SetZoneID(string zoneId)
	{
		zoneIds.Add(zoneId);
	}

	public static void SetRewardCallback(RewardCallback callback)
	{
		rewardCallback = callback;
	}

	public static void Init()
	{
		Debug.Log("[AdColonyManager] Init");
		AdColony.Configure(appVersion, appId, zoneIds.ToArray());
		AdColony.OnVideoStarted = () => {
			if (onStartedCB != null)
			{
				onStartedCB();
			}
		};
		AdColony.OnV4VCResult = (bool success, string currency, int amount) => {
			Debug.Log("[AdColonyManager] Reward: " + success + ", " + amount + " " + currency);
			if (success)
			{
				lastV4VCAmount = amount;
			}
			if (rewardCallback != null)
			{
				rewardCallback(success, currency, amount);
			}
		};
		AdColony.OnVideoFinished = () => {
			if (onFinishedCB != null)
			{
				onFinishedCB();
			}
		};
	}

	public static void ShowAd(string zoneId, bool showPrePopup, bool showPostPopup)
	{
		Debug.Log("[AdColonyManager] ShowAd " + zoneId);
		AdColony.ShowV4VC(zoneId);
	}
}
