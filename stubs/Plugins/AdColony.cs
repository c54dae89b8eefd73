// Stand-in for the AdColony video-ad SDK (static API; a hidden object plays the video over frames).
// No network: when online, each configured zone offers a rewarded (V4VC) video of v4vcAmount;
// offline there are no videos (amount 0).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdColony : MonoBehaviour
{
	/// <summary>Reward of a V4VC video.</summary>
	private static int v4vcAmount = 5;
	/// <summary>How long a video plays, in seconds.</summary>
	private static float videoSeconds = 2f;
	private static string currencyName = "water bottles";

	public static Action OnVideoStarted;
	public static Action<bool, string, int> OnV4VCResult;
	public static Action OnVideoFinished;

	private static List<string> zones = new List<string>();
	private static AdColony player;

	public static void Configure(string appVersion, string appId, params string[] zoneIds)
	{
		zones = new List<string>(zoneIds);
		Debug.Log("[AdColony] Configure: " + appVersion + ", " + appId + ", zones: " + string.Join(", ", zoneIds));
	}

	public static int GetV4VCAmount()
	{
		return zones.Count > 0 ? GetV4VCAmount(zones[0]) : 0;
	}

	public static int GetV4VCAmount(string zone_id)
	{
		if (!zones.Contains(zone_id) || Application.internetReachability == NetworkReachability.NotReachable)
		{
			return 0;
		}
		return v4vcAmount;
	}

	public static bool ShowV4VC(string zone_id)
	{
		int amount = GetV4VCAmount(zone_id);
		if (amount == 0)
		{
			Debug.Log("[AdColony] No video in zone " + zone_id);
			return false;
		}
		if (player == null)
		{
			GameObject go = new GameObject("AdColony");
			DontDestroyOnLoad(go);
			player = go.AddComponent<AdColony>();
		}
		Debug.Log("[AdColony] Video started, zone " + zone_id);
		if (OnVideoStarted != null)
		{
			OnVideoStarted();
		}
		player.StartCoroutine(player.PlayVideo(amount));
		return true;
	}

	private IEnumerator PlayVideo(int amount)
	{
		yield return new WaitForSeconds(videoSeconds);
		Debug.Log("[AdColony] Video finished, reward " + amount + " " + currencyName);
		if (OnV4VCResult != null)
		{
			OnV4VCResult(true, currencyName, amount);
		}
		if (OnVideoFinished != null)
		{
			OnVideoFinished();
		}
	}
}
