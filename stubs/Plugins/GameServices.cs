// Stand-in for the game-side Google Play Games wrapper (sign-in and achievements). Starts signed
// out; AuthenticatePlayer signs in unless offline; reported achievements are kept in reported.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GameServices
{
	public static event Action PlayerAuthdEvent;

	public static bool signedIn;
	public static List<AchievID> reported = new List<AchievID>();

	public static void Init()
	{
		Debug.Log("[GameServices] Init: signed out");
	}

	public static void AuthenticatePlayer()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			Debug.Log("[GameServices] Sign-in failed: offline");
			return;
		}
		signedIn = true;
		Debug.Log("[GameServices] Player signed in");
		if (PlayerAuthdEvent != null)
		{
			PlayerAuthdEvent();
		}
		GPSCallback.SignedIn();
	}

	public static bool IsPlayerAuthenticated()
	{
		return signedIn;
	}

	public static void ReportAchiev(AchievID id)
	{
		reported.Add(id);
		Debug.Log("[GameServices] Reported achievement " + id);
	}
}
