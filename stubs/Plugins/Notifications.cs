// Stand-in for the local-notification scheduler: keeps what is scheduled (nothing is shown) and
// logs it.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Notifications
{
	public static List<DateTime> scheduled = new List<DateTime>();

	public static void Set()
	{
		scheduled.Clear();
		DateTime at = DateTime.Now.AddDays(1);
		scheduled.Add(at);
		Debug.Log("[Notifications] Scheduled for " + at.ToString("yyyy-MM-dd HH:mm"));
	}
}
