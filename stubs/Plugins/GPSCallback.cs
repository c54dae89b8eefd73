// Stand-in for the Google Play sign-in callback receiver: raises SignedInEvent when the sign-in
// (GameServices stand-in) succeeds.
using System;
using UnityEngine;

public class GPSCallback
{
	public static event Action SignedInEvent;

	public static void SignedIn()
	{
		Debug.Log("[GPSCallback] Signed in");
		if (SignedInEvent != null)
		{
			SignedInEvent();
		}
	}
}
