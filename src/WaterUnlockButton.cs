/*
 * Unlocks a level with water: a tap starts a coroutine that either shows the not-enough-water
 * popup or asks for confirmation and calls WaterUnlock only once the player confirms.
 */
using System.Collections;
using UnityEngine;

public class WaterUnlockButton : LevelButton
{
    public override void OnClick()
    {
        if (thisLevelHelper.reqInfoDisplayed)
            return;

        // Started on GameDataHolder.instance, so the coroutine does not stop if this button's
        // object is disabled or destroyed while the popup waits.
        GameDataHolder.instance.StartCoroutine(OnClickC());
    }

    IEnumerator OnClickC()
    {
        if (!thisLevelHelper.l.HasEnoughWaterToSkip())
        {
            Debug.LogWarning("Not enough water.");
            PopupHelper.PopupNotEnoughWater();
        }
        else
        {
            PopupHelper.WaterSkipConfirm();

            // The confirm popup's answer is read only after the popup has closed.
            while (PopupHelper.PopupIsActive())
            {
                yield return null;
            }

            if (!PopupHelper.vipWaterConfirm)
            {
                yield break;
            }

            thisLevelHelper.l.WaterUnlock();
        }
    }
}
