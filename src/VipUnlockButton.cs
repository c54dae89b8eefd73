/*
 * Unlocks a level with VIP points after confirmation. A coroutine on GameDataHolder shows either a
 * not-enough popup or a confirm popup, waits until no popup is active, and unlocks only if the
 * player confirmed. Taps are ignored while level details show.
 */
using System.Collections;
using UnityEngine;

public class VipUnlockButton : LevelButton
{
    public static ToShopButton vipToShop;

    public override void OnClick()
    {
        if (thisLevelHelper.reqInfoDisplayed)
            return;

        GameDataHolder.instance.StartCoroutine(OnClickC());
    }


    IEnumerator OnClickC()
    {
        if (!thisLevelHelper.l.HasEnoughVipsToUnlock())
        {
            Debug.LogWarning("Not enough VIPs.");
            PopupHelper.PopupNotEnoughVips();
        }
        else
        {
            // The tutorial variant is used while the stored value is 0, which is also the default
            // when the value is unset.
            if (SecurePrefs.GetInt(TutorialController.tutorialPart2PrefsString, 0) == 0)
            {
                PopupHelper.VipUnlockConfirmTutorial();
            }
            else
            {
                PopupHelper.VipUnlockConfirm();
            }

            while (PopupHelper.PopupIsActive())
            {
                yield return null;
            }

            if (!PopupHelper.vipWaterConfirm)
            {
                yield break;
            }

            thisLevelHelper.l.VipUnlock();

		    // When no points remain after the unlock, the VIP-water popup appears 1.5 seconds
		    // later with menu input off.
		    if (PlayerDataHolder.instance.premiumPoints == 0)
		    {
			    GameDataHolder.instance.StartCoroutine(ShowPopup());
            }
        }
    }

    IEnumerator ShowPopup()
    {
	    MainMenuController.inputEnabled = false;
        yield return new WaitForSeconds(1.5f);

		PopupHelper.PopupVipWater();
    }
}
