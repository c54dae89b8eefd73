/*
 * Waits 0.1 seconds and does nothing if the level's details are showing. Otherwise it stores the
 * chosen level and the list position, disables menu, gameplay, escape and pause input, and loads
 * the level menu scene by build index.
 */
using System.Collections;

public class PlayButton : LevelButton
{
    public override void OnClick()
    {
        StartCoroutine(OnClickC());
    }

    IEnumerator OnClickC()
    {
        yield return new UnityEngine.WaitForSeconds(0.1f);

        if (!thisLevelHelper.reqInfoDisplayed)
        {
            GameDataHolder.instance.currentLevelHelper = thisLevelHelper;
            GameDataHolder.instance.levelListPosition = thisLevelHelper.swipeScript.activeItemIndex;

            MainMenuController.inputEnabled = false;
            GamePlayController.inputEnabled = false;
            MainMenuController.escapeEnabled = false;
            PauseButton.pauseEnabled = false;

            UnityEngine.Application.LoadLevel((int)ELevels.levelMenu);
        }
    }
}
