// Stand-in for the game-side Tapjoy wrapper around the TapjoyPlugin stand-in: connects on the
// first status request (Fail offline, Success otherwise) and pays the points balance out once,
// as water bottles, through pointsAwardedCB.
using System;
using System.Collections;
using UnityEngine;

public class TapjoyWrapper
{
	public enum TapjoyStatus
	{
		Connecting,
		Fail,
		Success
	}

	public static TapjoyWrapper instance = new TapjoyWrapper();
	public static Action<int> pointsAwardedCB;

	private TapjoyStatus status = TapjoyStatus.Connecting;

	public TapjoyStatus GetConnectionStatus()
	{
		if (status == TapjoyStatus.Connecting)
		{
			status = TapjoyPlugin.RequestTapjoyConnect() ? TapjoyStatus.Success : TapjoyStatus.Fail;
			Debug.Log("[TapjoyWrapper] Status: " + status);
		}
		return status;
	}

	public IEnumerator TapjoyBalanceHelper()
	{
		yield return null;
		int points = TapjoyPlugin.GetTapPoints();
		if (points > 0)
		{
			TapjoyPlugin.SpendTapPoints(points);
		}
		Debug.Log("[TapjoyWrapper] Points awarded: " + points);
		if (pointsAwardedCB != null)
		{
			pointsAwardedCB(points);
		}
	}
}
