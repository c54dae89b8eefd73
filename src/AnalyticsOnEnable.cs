using UnityEngine;

/// <summary>
/// On a page: reports the page as the current screen each time it is enabled, unless dontSendFlag
/// is set.
/// </summary>
public class AnalyticsOnEnable : MonoBehaviour
{
	/// <summary>
	/// While true, enabled pages are not reported.
	/// </summary>
	public static bool dontSendFlag;

	public string screenName;

	void OnEnable()
	{
		if (dontSendFlag)
		{
			return;
		}

		AnalGooglePlug.SaveCurrentScreen(screenName);
	}
}
