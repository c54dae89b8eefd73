/*
 * On click, stops a sound, runs the time-lock check on the challenge level indexed by lastLevelID
 * and lets BackFromLevel proceed. It then destroys the whole root object 0.1 seconds later.
 */
using System.Collections;
using UnityEngine;

public class ClaimContinueButton : MonoBehaviour
{
    public static int lastLevelID;

    private const float timeout = 0.5f;
    private float startTime;
    private bool clicked;

    void Awake()
    {
        startTime = Time.time;
    }
    
    void OnMouseDown()
    {
        // Clicks in the first half second after Awake, and any click after the first, are ignored.
        if (Time.time < startTime + timeout || clicked)
            return;

        clicked = true;

        SoundControler.Instance.StopSound("msc_stadiumCrowdIdle_01");

        GameDataHolder.instance.challengeLevels[lastLevelID].TimeLockCheck(true, true);
        BackFromLevel.canProceed = true;
        StartCoroutine(DelayedDestroy(0.1f));
    }

    IEnumerator DelayedDestroy(float t)
    {
        yield return new WaitForSeconds(t);
        Destroy(this.transform.root.gameObject);
    }
}
