// Stand-in for the game-side Google Analytics wrapper. No network: it keeps the current screen,
// logs each event, and counts plays in AnalData, saved through
// PlayerPrefsController.
using UnityEngine;

public static class AnalGooglePlug
{
	private static AnalData data;
	private static string currentScreen = string.Empty;

	public static void Init()
	{
		data = PlayerPrefsController.LoadAnalyticsData();
		if (data == null)
		{
			data = new AnalData();
		}
		Debug.Log("[AnalGooglePlug] Init, plays so far: " + data.plays);
	}

	public static void RegisterPlay()
	{
		data.plays++;
		PlayerPrefsController.SaveAnalitycsData(data);
		Debug.Log("[AnalGooglePlug] Play " + data.plays);
	}

	public static void SaveCurrentScreen(string screenName)
	{
		currentScreen = screenName;
		Debug.Log("[AnalGooglePlug] Screen: " + screenName);
	}

	public static string GetCurrentScreen()
	{
		return currentScreen;
	}

	public static void SendEventtoGoogle(string category, string action, string label, long value)
	{
		string e = category + "/" + action + "/" + label + "/" + value;
		Debug.Log("[AnalGooglePlug] Event " + e);
	}

	public static void SendLevelsEndEvent(int levelID, int score)
	{
		SendEventtoGoogle("Levels_end", "level_" + levelID, "score", score);
	}
}
