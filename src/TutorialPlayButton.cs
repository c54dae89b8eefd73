/*
 * Waits 0.1 seconds, then clears the current level selection and resets the list position to 0. It
 * disables input, escape and pause, and loads the tutorial scene.
 */
using System.Collections;
using UnityEngine;

public class TutorialPlayButton : LevelButton
{
	public override void OnClick()
	{
		StartCoroutine(OnClickC());
	}

	IEnumerator OnClickC()
	{
		yield return new WaitForSeconds(0.1f);

		GameDataHolder.instance.currentLevelHelper = null;
		GameDataHolder.instance.levelListPosition = 0;

		MainMenuController.inputEnabled = false;
		GamePlayController.inputEnabled = false;
		MainMenuController.escapeEnabled = false;
		PauseButton.pauseEnabled = false;

		Application.LoadLevel((int)ELevels.tutorial);
	}

}
