/*
 * Runs once when a level-loading screen starts. It hides ads, records analytics about the level
 * and the player, waits two seconds, and asks GamePlayController to load the current level by type
 * and ID. When this object is destroyed, gameplay input is turned back on 0.2 s later.
 */
using UnityEngine;
using System.Collections;

public class LoadLevel : MonoBehaviour {

    IEnumerator Start()
    {
        AdManager.HideAllBanners();
        AdManager.canShowInterstitial = false;
        // Each event label joins an ID with its readable name. Sex is labelled "male" only for
        // Gender.Male and "female" for any other value.
        AnalGooglePlug.SaveCurrentScreen("LevelStart_" + GameDataHolder.instance.currentLevelHelper.l.ID);
        AnalGooglePlug.SendEventtoGoogle("Levels_settings", "nationality", PlayerDataHolder.instance.player.nationalityID + "_" + PlayerDataHolder.instance.player.nationality.GetNationalityName(), 0);
        AnalGooglePlug.SendEventtoGoogle("Levels_settings", "sex", PlayerDataHolder.instance.player.sex + "_" + (PlayerDataHolder.instance.player.sex == (int)Gender.Male ? "male" : "female"), 0);

        //на начало уровня считываем сколько воды осталось 
        AnalGooglePlug.SendEventtoGoogle("Water_bottle", "level_" + GameDataHolder.instance.currentLevelHelper.l.ID, "water_" + PlayerDataHolder.instance.waterBottles, 0);

        yield return new WaitForSeconds(2.0f);
        GamePlayController.instance.LoadLevel(GameDataHolder.instance.currentLevelHelper.l.levelType, GameDataHolder.instance.currentLevelHelper.l.ID);
    }

    void OnDestroy()
    {
        // The coroutine runs on GameDataHolder's instance because coroutines on this object stop
        // when it is destroyed.
        GameDataHolder.instance.StartCoroutine(EnableInput());
    }

    IEnumerator EnableInput()
    {
        yield return new WaitForSeconds(0.2f);
        GamePlayController.inputEnabled = true;
    } 
}
