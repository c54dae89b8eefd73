using UnityEngine;

/// <summary>
/// What a tutorial page waits for before it moves on.
/// </summary>
public enum TutorialPageType{
	Click,
	Swipe,
	Timeout,
	TextInput,
	Tap,
	PopupWait
}
