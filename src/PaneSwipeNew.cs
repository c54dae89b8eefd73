/*
 * Scrolls a row of panes sideways by drag or by stepped snaps. Pane i sits at x = xPosVal *
 * (actualPosition + i), so actualPosition runs from 0 down to -(panes.Count - offsetLastPane), and
 * its negation is the front pane's index. Drags move actualPosition directly. Release, SetAt, Next
 * and Prev start SetAtNearest, which steps toward a whole position, highlights the front pane and
 * fires OnSelect. A press stops any running snap, and SetAt, Next and Prev stop one before
 * starting their own.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PaneSwipeNew : MonoBehaviour
{
    public delegate void OnSelectDelegate(int index);

    /// <summary>
    /// Sets how far short of the last pane the row stops, chosen in Init from the screen shape.
    /// With 10 panes and an offset of 3, the front index reaches at most 7.
    /// </summary>
    public int offsetLastPaneN = 3;
    public int offsetLastPaneW = 4;
    int _offsetLastPane = 1;

    public float xPosVal = 0.9f;
    public float xSpeedVal = 2.45f;
    public float zOffset;
    public float swipeSpeed = 0.1f;
    /// <summary>
    /// Once within 0.5 of the target, SetAtNearest jumps straight to it.
    /// </summary>
    float seAtNearestPrecision = 0.5f;

    public OnSelectDelegate OnSelect;

    public List<Transform> panes;
    float actualPosition;
    float startPosition;

    public bool tintRenderers;

    public int activeItemIndex;
    int currentPosition;

    public int offsetLastPane
    {
        get { return _offsetLastPane; }
        set { _offsetLastPane = value; }
    }

	public static bool swipeDisabled = false;
    public float ActualPosition
    {
        get { return actualPosition; }

        set { actualPosition = value; }
    }

    void Awake()
    {
        StartCoroutine(Init());
	}

    void OnEnable()
    {
        // Redoes the layout when the first two panes sit closer than 0.8 apart, which the default
        // 0.9 spacing never gives.
        if (panes.Count >= 2 && Vector3.Distance(panes[0].localPosition, panes[1].localPosition) < 0.8)
        {
            StartCoroutine(Init());
        }
    }

    public IEnumerator Init()
    {
        // For example, 1920x1080 gives 1.78 and uses offsetLastPaneW, while 1280x800 gives 1.6 and
        // uses offsetLastPaneN.
        offsetLastPane = (float)Screen.width / Screen.height > 1.75 ? offsetLastPaneW : offsetLastPaneN;

        yield return new WaitForEndOfFrame();

        actualPosition = 0;

        Debug.Log("[PaneSwipeNew] Init, panes:" + panes.Count);

        for (int i = 0; i < panes.Count; i++)
        {
            panes[i].localPosition = new Vector3(xPosVal * (actualPosition + i), panes[i].localPosition.y, panes[i].localPosition.z);
        }

        if (panes.Count > 0 && tintRenderers) panes[0].renderer.material.color = Color.white;
    }

    void OnMouseDown()
    {
		if (swipeDisabled)
            return;

        StopAllCoroutines();

        startPosition = -MainMenuController.instance.UICamera.ScreenToViewportPoint(Input.mousePosition).x * panes.Count;
    }

    void OnMouseDrag()
    {
		if (swipeDisabled)
			return;

        // Movement is the finger's viewport delta times the pane count, divided by xSpeedVal. With
        // 10 panes, a drag of 0.1 screen width moves 10 * 0.1 / 2.45, about 0.41 panes.
        actualPosition += ((startPosition + MainMenuController.instance.UICamera.ScreenToViewportPoint(Input.mousePosition).x * panes.Count) / xSpeedVal);

        if (actualPosition > 0 || actualPosition < -panes.Count + offsetLastPane)
        {
            actualPosition = Mathf.Clamp(actualPosition, -panes.Count + offsetLastPane, 0);
        }

        startPosition = -MainMenuController.instance.UICamera.ScreenToViewportPoint(Input.mousePosition).x * panes.Count;

		for (int i = 0; i < panes.Count; i++)
		{
		    panes[i].localPosition = new Vector3(xPosVal * (actualPosition + i), panes[i].localPosition.y, panes[i].localPosition.z);
		}
	}

    void OnMouseUp()
    {
		if (swipeDisabled)
			return;

        int rounded = Mathf.RoundToInt(actualPosition);

        if (rounded > 0 )
            rounded = 0;

        if (rounded < -(panes.Count - offsetLastPane))
            rounded = -(panes.Count - offsetLastPane);

        StartCoroutine(SetAtNearest(rounded));
    }

	public void SetAt(int pos)
	{
		if (pos < 0)
			pos = 0;

        if (pos > panes.Count - offsetLastPane)
			pos = panes.Count - offsetLastPane;

		// Stops a snap still running toward another pane, as Next and Prev do.
		StopAllCoroutines();
		StartCoroutine(SetAtNearest(-pos));
	}

	public IEnumerator SetAtNearest(int setPosition)
	{
		// Each step moves swipeSpeed toward the target and restarts this coroutine after a minimal
		// wait. For example, going from 0 to -2 at 0.1 a step takes about 15 steps to reach -1.5,
		// and the last 0.5 is jumped.
		if (actualPosition - setPosition > seAtNearestPrecision)
		{
			actualPosition -= swipeSpeed;

            yield return new WaitForSeconds(0.00001f);
            StartCoroutine(SetAtNearest(setPosition));
		}
		else if (actualPosition - setPosition < -seAtNearestPrecision)
		{
			actualPosition += swipeSpeed;

            yield return new WaitForSeconds(0.00001f);
            StartCoroutine(SetAtNearest(setPosition));
		}
		else
		{
			actualPosition = setPosition;
		}

        // Every step re-lays all panes at z 0 with the dimmed tint. Only the front pane is then
        // shifted by -zOffset and tinted white.
        for (int i = 0; i < panes.Count; i++)
        {
            panes[i].localPosition = new Vector3(xPosVal * (actualPosition + i), panes[i].localPosition.y, 0);

            if (tintRenderers) panes[i].renderer.material.color = new Color(1, 1, 1, 0.7f);
        }


        if (-setPosition < panes.Count && setPosition <= 0)
        {
            if (panes[-setPosition].localPosition.z < 0.01)
            {
                panes[-setPosition].Translate(new Vector3(0, 0, -zOffset));

                if (tintRenderers) panes[-setPosition].renderer.material.color = Color.white;
            }
        }

        // These assignments and OnSelect run on every step, not only when the snap ends.
        currentPosition = setPosition;
	    activeItemIndex = -setPosition;

        if (OnSelect != null)
        {
            OnSelect(activeItemIndex);
        }
    }

    public void Next()
    {
        // Next and Prev step from currentPosition, the last snap target, and stop at the same
        // bounds that the drag clamps to.
        int newPos = currentPosition - 1;
        if (newPos < -(panes.Count - offsetLastPane))
        {
            return;
        }

        StopAllCoroutines();
        StartCoroutine(SetAtNearest(newPos));
    }

    public void Prev()
    {
        int newPos = currentPosition + 1;

        if (newPos > 0)
            return;

        StopAllCoroutines();
        StartCoroutine(SetAtNearest(newPos));
    }

    public void OnTouchDown()
    {
        OnMouseDown();
    }

    public void OnTouchDrag()
    {
        OnMouseDrag();
    }

    public void OnTouchUp()
    {
        OnMouseUp();
    }
}
