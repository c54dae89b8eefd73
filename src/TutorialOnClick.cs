/*
 * Turns taps and drags on the tutorial collider into tutorial steps according to the active page
 * type. Swipe pages pass press and drag to the swipe handlers, Tap pages take any mouse press seen
 * in Update, and other pages act on release. The static waiting flag blocks all of it and is set
 * again each time a step is handled.
 */
using UnityEngine;

public class TutorialOnClick : MonoBehaviour
{
	public int pageNumber;
	public static bool clicked;

	private static bool _waiting = true;
	public static bool waiting
	{ 
		get
		{
			return _waiting;
		}
		set
		{
			if (value == true)
				Debug.Log("[Tutorial][W][+] waiting setter, value: " + value);
			else
				Debug.Log("[Tutorial][W][-] waiting setter, value: " + value);

			_waiting = value;
		}
	}

	void OnMouseDown ()
	{
		if (waiting)
			return;

		if (TutorialController.activePage.type == TutorialPageType.Swipe)
		{
			TutorialController.TutorialSwipeStart();
		}
	}

	void OnMouseDrag ()
	{
        if (PopupHelper.PopupIsActive())
            return;

        
		if (waiting)
			return;

		if (TutorialController.activePage.type == TutorialPageType.Swipe)
		{
			TutorialController.TutorialSwipeDrag();
		}
	}

	void OnMouseUp()
	{
        if (PopupHelper.PopupIsActive())
            return;

		if (waiting)
			return;

		// Tap pages are handled in Update; here a release only sets waiting.
		if (TutorialController.activePage.type != TutorialPageType.Tap)
		{
			MouseUpHandler();
		}
		else
		{
			waiting = true;
		}
	}

	void MouseUpHandler ()
	{
        if (PopupHelper.PopupIsActive())
            return;

		if (waiting)
			return;

		waiting = true;

		// Timeout pages take the input without advancing.
		if (TutorialController.activePage.type == TutorialPageType.Timeout)
			return;

		// TutorialClick sets clicked on a hit inside the highlight; Click and TextInput pages advance only then.
		clicked = false;
		TutorialController.TutorialClick();

		if ((TutorialController.activePage.type != TutorialPageType.Click && TutorialController.activePage.type != TutorialPageType.TextInput)
		    || clicked) 
		{
			StartCoroutine(TutorialController.Next());
		}
	}

	void Update ()
	{
		if (waiting)
			return;

        if (PopupHelper.PopupIsActive())
            return;

		if (TutorialController.activePage.type != TutorialPageType.Tap)
			return;

		// Any press on the screen counts, not only one on this collider.
		if (Input.GetMouseButtonDown(0))
		{
			MouseUpHandler();
		}
	}
}
