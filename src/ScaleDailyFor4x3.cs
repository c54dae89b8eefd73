/*
 * When enabled, waits two frames, then sets the x scale to 0.9 on screens narrower than 3:2, such
 * as 4:3 (1.33).
 */
using UnityEngine;
using System.Collections;

public class ScaleDailyFor4x3 : MonoBehaviour
{
    void OnEnable()
    {
        StartCoroutine(Rescale());
    }

    private IEnumerator Rescale()
    {
        yield return null;
        yield return null;
        if ((float)Screen.width/Screen.height < 1.5f)
        {
            transform.localScale = new Vector3(0.9f, 1.0f, 1.0f);
        }
        yield break;
    }
}
