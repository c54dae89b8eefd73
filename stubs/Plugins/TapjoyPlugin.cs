// Stand-in for the Tapjoy offer-wall SDK (TapjoyPlugin, static API). No network: offline, the
// connection and the offer wall fail; online, the offer wall opens (logged). As with
// billing, the balance holds no points: only a test's own call puts some in tapPoints.
using System;
using UnityEngine;

public class TapjoyPlugin
{
	public static event Action connectCallFailed;
	public static event Action showOffersFailed;

	/// <summary>The player's points on the Tapjoy server: none unless a test sets them.</summary>
	public static int tapPoints;

	public static bool RequestTapjoyConnect()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			Debug.Log("[TapjoyPlugin] Connect failed: offline");
			if (connectCallFailed != null)
			{
				connectCallFailed();
			}
			return false;
		}
		Debug.Log("[TapjoyPlugin] Connected");
		return true;
	}

	public static void ShowOffers()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			Debug.Log("[TapjoyPlugin] ShowOffers failed: offline");
			if (showOffersFailed != null)
			{
				showOffersFailed();
			}
			return;
		}
		Debug.Log("[TapjoyPlugin] Offer wall shown");
	}

	public static int GetTapPoints()
	{
		Debug.Log("[TapjoyPlugin] Balance: " + tapPoints);
		return tapPoints;
	}

	public static void SpendTapPoints(int points)
	{
		tapPoints -= points;
		Debug.Log("[TapjoyPlugin] Spent " + points + ", balance " + tapPoints);
	}
}
