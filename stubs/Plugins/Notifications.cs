// Stand-in for the local-notification scheduler: logs what is scheduled (nothing is shown).
using System;
using UnityEngine;

public static class Notifications
{
	public static void Set()
	{
		DateTime at = DateTime.Now.AddDays(1);
		Debug.Log("[Notifications] Scheduled for " + at.ToString("yyyy-MM-dd HH:mm"));
	}
}
