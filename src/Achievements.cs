/*
 * Tracks completed achievements, saves them in SecurePrefs as a dot-separated string, and reports
 * them to GameServices when the player is signed in. CompleteAchiev reports at once when
 * authenticated; otherwise it writes a per-achievement pending flag that ReportAchievesFromPrefs
 * replays later. Queue holds IDs in memory until ReportQueuedAchievs either reports them or turns
 * them into pending flags. Init must run first, because it loads the saved list and, if nobody is
 * signed in yet, subscribes a one-time resend of every completed achievement.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using GooglePlayGames;

public static class Achievements
{
	public const string prefsKey = "Achievs";
	/// <summary>
	/// Written as the first field by Save; Load skips that field without checking it.
	/// </summary>
	public const int version = 1;
	private static bool initialized;
	/// <summary>
	/// Kept free of duplicates by AddCompletedAchiev, in the order achievements were first added.
	/// </summary>
	private static List<AchievID> completedAchievs = new List<AchievID>();
	/// <summary>
	/// A set, so queuing the same ID twice leaves one entry.
	/// </summary>
	private static HashSet<AchievID> achievementQueue = new HashSet<AchievID>();

	public static void Init()
	{
		// The guard makes repeated calls harmless; the auth handler is added only when no player
		// is signed in yet.
		if (!initialized) {
			if (! GameServices.IsPlayerAuthenticated ()) {
				GameServices.PlayerAuthdEvent += GameServicesAuthd;
			}
			Load ();
			initialized = true;
		}
	}

	/// <summary>
	/// Only the counts 12, 24, 36, 48 and 60 unlock a group achievement; any other number does
	/// nothing.
	/// </summary>
	public static void CompleteChallenge (int num)
	{
		switch (num) {
				case 12:
						CompleteAchiev (AchievID.ChallengeGroup1Completed);
						break;
				case 24:
						CompleteAchiev (AchievID.ChallengeGroup2Completed);
						break;
				case 36:
						CompleteAchiev (AchievID.ChallengeGroup3Completed);
						break;
				case 48:
						CompleteAchiev (AchievID.ChallengeGroup4Completed);
						break;
				case 60:
						CompleteAchiev (AchievID.ChallengeGroup5Completed);
						break;
		}
	}

	private static void GameServicesAuthd ()
	{
		ResendAllAchievs ();
		// Unsubscribing after the resend makes the handler run at most once.
		GameServices.PlayerAuthdEvent -= GameServicesAuthd;
	}

	private static void ResendAllAchievs ()
	{
		// Re-reports the whole completed list, including achievements already reported earlier.
		foreach (AchievID id in completedAchievs) {
			GameServices.ReportAchiev (id);
		}
	}

	/// <summary>
	/// This method saves achievement so that it is reportest later.
	/// If we had a connection, it would already be reported.
	/// </summary>
	///<param name='id'>
	/// Achievement ID from <see cref="AchievID" />.
	///</param>
	public static void Queue (AchievID id)
	{
		achievementQueue.Add (id);
	}

	private static void RemoveQueuedFromPrefs (AchievID acI)
	{
		// Pending flags use the key "Achievements.QueueReport." followed by the enum name.
		SecurePrefs.DeleteKey ("Achievements.QueueReport." + acI);
	}

	private static void SaveQueuedToPrefs (AchievID acI)
	{
		SecurePrefs.SetInt ("Achievements.QueueReport." + acI, 1);
		SecurePrefs.Save ();
	}

	/// <summary>
	/// Reports the achieves from prefs.
	/// </summary>
	public static IEnumerator ReportAchievesFromPrefs ()
	{
		if (! GameServices.IsPlayerAuthenticated ()) {
			yield break;
		}
		// Flags are stored per enum name rather than as a list, so every enum value must be
		// checked.
		foreach (AchievID acI in Enum.GetValues(typeof(AchievID))) {
			if (SecurePrefs.GetInt ("Achievements.QueueReport." + acI, 0) != 0) {
				CompleteAchiev (acI);
				// The flag is cleared only after CompleteAchiev has reported it. Yielding one
				// frame per report spreads the work across frames.
				RemoveQueuedFromPrefs (acI);
				yield return null;
			}
		};
	}

	/// <summary>
	/// Reports the queued achievs.
	/// </summary>
	public static IEnumerator ReportQueuedAchievs ()
	{
		Debug.Log ("[Achiev] Reporting queued achievements");
		if (GameServices.IsPlayerAuthenticated ()) {
			foreach (AchievID acI in achievementQueue) {
				CompleteAchiev (acI);
				RemoveQueuedFromPrefs (acI);
				yield return null;
			}
			// Cleared after the loop, because changing a HashSet during foreach throws. If not
			// authenticated, the queue is kept, so later calls can report it.
			achievementQueue.Clear ();
		} else {
			foreach (AchievID acI in achievementQueue) {
				SaveQueuedToPrefs (acI);
			}
		}
	}
	
	/// <summary>
	///  If we had connection, the achievemnt is reported; otherwise, it would be reported by the calls above.
	/// </summary>
	public static void CompleteAchiev (AchievID achievID)
	{
		Debug.Log ("[Achievs] Completed achiev: " + achievID);
		if (GameServices.IsPlayerAuthenticated ()) {
						GameServices.ReportAchiev (achievID);
				} else {
						//Save for later reporting
						SaveQueuedToPrefs (achievID);
				}
		AddCompletedAchiev (achievID);
	}

	public static void Save ()
	{
		StringBuilder builder = new StringBuilder ();
		builder.Append (version);
		// Each ID is appended as its integer value; for example, version 1 with IDs 3 and 7 saves
		// "1.3.7", and an empty list saves "1".
		for (int i = 0; i < completedAchievs.Count; i++) {
			builder.Append ('.').Append ((int)completedAchievs [i]);
		}
		Debug.Log ("[Achievs] Saving: " + builder.ToString ());
		SecurePrefs.SetString (prefsKey, builder.ToString ());
	}

	public static void Load ()
	{
		try {
			// A missing key falls back to the version alone, which yields no achievements.
			string[] nums = SecurePrefs.GetString (prefsKey, version.ToString ()).Split ('.');
			// A part that is not a number makes int.Parse throw, which leads to the catch below.
			int[] achievs = Array.ConvertAll (nums, s => int.Parse (s));
			// Starts at 1 to skip the version field.
			for (int i = 1; i < achievs.Length; i++) {
				AchievID achiev = (AchievID)achievs [i];
				AddCompletedAchiev (achiev);
			}
			Debug.Log ("[Achievs] Loaded: " + ToPrintableString<AchievID> (completedAchievs));
		} catch (Exception e) {
			Debug.LogWarning ("[Achievs] Error parsing achievs, resetting: " + e.Message);
			// Reset clears only the in-memory list; the stored string stays until the next Save
			// overwrites it.
			Reset ();
		}
	}

	/// <summary>
	/// Adds the achiev.
	/// </summary>
	/// <returns>
	/// True if achiev wasn't previously added, false otherwise.
	/// </returns>
	private static bool AddCompletedAchiev (AchievID achievID)
	{
		Debug.Log ("[Achievs] Adding: " + achievID);
		// Each new achievement triggers a full Save, so the stored string always matches the list.
		if (! completedAchievs.Contains (achievID)) {
			completedAchievs.Add (achievID);
			Save ();
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Returns a printable string version of a list.
	/// </summary>
	private static string ToPrintableString<T> (List<T> list)
	{
		// For example, two items A and B print as "[A, B]".
		if (list.Count > 0) {
			StringBuilder builder = new StringBuilder ();
			builder.Append ('[').Append (list [0]);
			for (int i = 1; i < list.Count; i++) {
				builder.Append (", ").Append (list [i]);
			}
			builder.Append ("]");
			return builder.ToString ();
		} else {
			return "[]";
		}
	}

	private static void Reset ()
	{
		completedAchievs.Clear ();
	}
}
