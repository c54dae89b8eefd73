/*
 * On tap, opens the touch keyboard without autocorrect or multiline. It waits frame by frame for
 * the keyboard to finish, then stores a filtered player name and saves the player data.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class ChangePlayerName : AbstractButton
{
    TouchScreenKeyboard kbd;

    public override void OnClick()
    {
        StartCoroutine(TextInputC());
    }

    IEnumerator TextInputC()
    {
        kbd = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.ASCIICapable, false, false,
            false, true);

        if (kbd != null)
        {
            while (!kbd.done && !kbd.wasCanceled)
            {
                yield return null;
            }

            if (kbd.done)
            {
                // Only letters, digits, space, underscore and hyphen survive, so "Jo!e_1" becomes
                // "Joe_1".
                PlayerDataHolder.instance.player.playerName = Regex.Replace(kbd.text, @"[^A-Za-z0-9 _-]", string.Empty);
                MainLoader.instance.playerPrefsController.SavePlayerData(PlayerDataHolder.instance.player);
                kbd = null;
            }

            // Also runs after a cancel, which leaves the name unchanged.
            PlayerInfoController.UpdateAll();
        }
    }
}
