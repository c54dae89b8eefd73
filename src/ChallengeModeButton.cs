/*
 * Logs taps and passes swipe deltas on to the first MonoBehaviour on its parent, which Start casts
 * to ISwipeable.
 */
using UnityEngine;

public class ChallengeModeButton : AbstractButton, IClickable
{
    private ISwipeable parentScript;

    void Start ()
    {
        parentScript = transform.parent.GetComponent<MonoBehaviour>() as ISwipeable;
    }

    public override void OnClick()
    {
        Debug.Log("Challenge mode click");
    }

    public void OnSwipe (Vector3 deltaPosition)
    {
        Debug.Log("Swipe with direction: " + deltaPosition + ", passing to parent");
        parentScript.OnSwipe(deltaPosition);
    }
}
