// Stand-in for the game-side Google Play Games wrapper (sign-in and achievements). Starts signed
// out; AuthenticatePlayer signs in unless offline; reported achievements are logged.
using System;
using UnityEngine;

public static class GameServices
{
	public static event Action PlayerAuthdEvent;

	private static bool signedIn;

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
		Debug.Log("[GameServices] Reported achievement " + id);
	}
}
