/*
 * Toggles a level's details and info text. It keeps reqInfoDisplayed in step, so play and
 * VIP-unlock taps are ignored while details show.
 */
using System.Collections;
using UnityEngine;

public class LevelDetailsButton : LevelButton
{
	public GameObject details;
	public GameObject levelInfoText;

	public GameObject[] buttons;

	public override void OnClick()
	{
        bool wasDisplayed = thisLevelHelper.reqInfoDisplayed;
        GameDataHolder.instance.StartCoroutine(StateUpdate());

		details.SetActive(!details.activeSelf);

		levelInfoText.SetActive(!levelInfoText.activeSelf);

        if (wasDisplayed)
            thisLevelHelper.StartCoroutine(StateUpdate());
	}
	
    IEnumerator StateUpdate()
    {
        // Showing sets the flag at once. Hiding clears it only after 0.3 seconds, which outlasts
        // PlayButton's 0.1-second wait on the same tap.
        if (!thisLevelHelper.reqInfoDisplayed)
        {
            thisLevelHelper.reqInfoDisplayed = true;
        }
        else
        {
            yield return new WaitForSeconds(0.3f);
            thisLevelHelper.reqInfoDisplayed = false;
        }
    }
}
