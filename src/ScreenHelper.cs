using UnityEngine;

/// <summary>
/// The game is played in landscape only, turning with the device between its two sides.
/// </summary>
public class ScreenHelper
{
	public static void SetupOrientation()
	{
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
		Screen.orientation = ScreenOrientation.AutoRotation;
	}
}
