/*
 * Follows the same loading flow as LoadLevel but for the training level: ads are hidden, one frame
 * passes, training level 0 loads, and input returns 0.2 s after this object is destroyed.
 */
using UnityEngine;
using System.Collections;

public class LoadTutorial : MonoBehaviour {

    IEnumerator Start()
    {
        AdManager.HideAllBanners();
        AdManager.canShowInterstitial = false;

        yield return null;
        GamePlayController.instance.LoadLevel(ELevelType.trainingLevel, 0);
    }

    void OnDestroy()
    {
        GameDataHolder.instance.StartCoroutine(EnableInput());
    }

    IEnumerator EnableInput()
    {
        yield return new WaitForSeconds(0.2f);
        GamePlayController.inputEnabled = true;
    } 
}
