/*
 * Runs a two-part, page-by-page tutorial overlay with a highlight box, a hint text and an arrow.
 * The static part1 flag picks pages or part2pages, and _activePage indexes into that array, so
 * activePage, ShowTutorialInner and Next all read the same page. Part 1 starts from Start when its
 * SecurePrefs key is 0, and part 2 from StartPart2 when its key is 0. Timeout and PopupWait pages
 * advance through coroutines that call Next, while Click, TextInput, Tap and Swipe pages react to
 * input passed in through TutorialClick and the swipe methods. Next shows the following page, or
 * closes the overlay and restores input on a page whose hasNext is false.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Serializable so the page arrays can be edited in the inspector.
/// </summary>
[System.Serializable]
public class TutorialPage
{
    /// <summary>
    /// Read only by PopupWait: when set, closing the popup marks part 2 as completed.
    /// </summary>
    public bool finishPartFlag;
    public TutorialPageType type;
    /// <summary>
    /// Seconds a Timeout page stays before Next runs.
    /// </summary>
    public float timeout;
    public Transform hilightedObj;
    public bool offsetArrow;
    public Vector3 arrowPosition;
    public string arrowText;
    public bool mirroredArrow;
    public Vector3 hintPosition;
    public TextAnchor hintAnchor;
    public string hint;
    /// <summary>
    /// Swipe pages need a PaneSwipeNew here, since the swipe methods cast to it.
    /// </summary>
    public MonoBehaviour controlledScript;

    /// <summary>
    /// Must be false on the last page of a part, so that Next closes the overlay there instead of
    /// showing the next index.
    /// </summary>
    public bool hasNext = true;
    
}

public class TutorialController : MonoBehaviour {
    public const string tutorialPart1PrefsString = "tutorial.part1_completed";
    public const string tutorialPart2PrefsString = "tutorial.part2_completed";
    public static TutorialController instance;

    public GameObject tutorial;
    public Transform hilight, arrow;
    public TextMesh hint, arrowText;
    public TutorialPage[] pages;
    public TutorialPage[] part2pages;

    /// <summary>
    /// Selects the page array; it is false once part 1 is already done or part 2 has started.
    /// </summary>
    static bool part1 = true;
    public static bool thisSessionPart1;  //set this to the final value of this session in the start
    public static bool thisSessionPart2;

    /// <summary>
    /// Index of the shown page in the array picked by part1.
    /// </summary>
    int _activePage;


	void Start () {
        instance = this;
        // A stored 0, or no stored value, means part 1 was never finished.
        if (SecurePrefs.GetInt(tutorialPart1PrefsString, 0) == 0)
        {
            Debug.Log("[Tutorial] tutorial has never been played, starting");
            TutorialController.thisSessionPart1 = true; //set this part at the start
            part1 = true;
            StartCoroutine(StartTutorial());
        }
        else {
            part1 = false;
        }
	}

    public static void StartPart2()
    {
        Debug.Log("[Tutorial] Starting part 2");
        // Set before the check, so activePage reads part2pages from here on even when part 2 is
        // skipped.
        part1 = false;
        if (SecurePrefs.GetInt(tutorialPart2PrefsString, 0) == 0)
        {
            TutorialController.thisSessionPart2 = true; //set this part at the start
            instance.StartCoroutine(instance.StartTutorial());
            // Menu input is blocked at once, two frames before the coroutine shows page 0.
            MainMenuController.inputEnabled = false;
            MainMenuController.escapeEnabled = false;
        }
    }

    public IEnumerator StartTutorial() //dirty hack to not show tutorial page on first loading
    {
        yield return null;
        GameDataHolder.tutorialInProgress = true;
        yield return null;
        ShowTutorialInner(0);
    }

    public static TutorialPage activePage
    {
        get
        {
            // Without an instance there is no page; the static methods below all need one.
            if (instance == null)
                return null;
            return part1 ? instance.pages[instance._activePage] : instance.part2pages[instance._activePage];
        }
    }

    public static void ShowTutorial(int page)
    {
        instance.ShowTutorialInner(page);
    }


    void ShowTutorialInner(int page)
    {
        Debug.Log("[Tutorial] showing page: " + page);
        PaneSwipeNew.swipeDisabled = true;
        MainMenuController.inputEnabled = false;
        MainMenuController.escapeEnabled = false;

        tutorial.SetActive(true);
        // Unity's object test is false for an unassigned or destroyed transform. Such pages hide
        // the highlight with a zero scale, and the arrow too further down.
        if (part1 ? pages[page].hilightedObj : part2pages[page].hilightedObj)
        {
            var pos = part1 ? pages[page].hilightedObj.position : part2pages[page].hilightedObj.position;
            // Uses a fixed depth of -3 whatever the highlighted object's own z is.
            pos.z = -3;
            hilight.position = pos;
            // Copying lossyScale makes the box match the object's world size; TutorialClick later
            // uses the box size as the clickable area.
            hilight.localScale = part1 ? pages[page].hilightedObj.lossyScale : part2pages[page].hilightedObj.lossyScale;
        }
        else
        {
            hilight.localScale = Vector3.zero;
        }

        hint.transform.position = part1 ? pages[page].hintPosition : part2pages[page].hintPosition;
        hint.anchor = part1 ? pages[page].hintAnchor : part2pages[page].hintAnchor;
        hint.text = part1 ? pages[page].hint : part2pages[page].hint;
        if (part1 ? pages[page].mirroredArrow : part2pages[page].mirroredArrow)
        {
            arrowText.transform.localScale = new Vector3(-1, 1, 1);
            arrowText.anchor = TextAnchor.LowerRight;
            arrow.localScale = new Vector3(-1, 1, 1);
            // With offsetArrow, arrowPosition is scaled by the highlight size: (0.5, 1) on a
            // highlight 2 wide and 1 high puts the arrow 1 unit right of and 1 unit above the
            // centre. Otherwise the mirrored arrow sits on the left edge, half the highlight width
            // from the centre.
            if(part1 ? pages[page].offsetArrow : part2pages[page].offsetArrow)
                arrow.position = hilight.position + new Vector3(hilight.lossyScale.x * (part1 ? pages[page].arrowPosition.x : part2pages[page].arrowPosition.x), hilight.lossyScale.y * (part1 ? pages[page].arrowPosition.y : part2pages[page].arrowPosition.y), 0);
            else arrow.position = hilight.position - new Vector3(hilight.localScale.x /2 ,0,0);
        }
        else
        {
            arrowText.transform.localScale = Vector3.one;
            arrowText.anchor = TextAnchor.LowerLeft;
            arrow.localScale = Vector3.one;
            // Unmirrored, the default arrow sits on the right edge instead, e.g. 2 units right of
            // centre for a highlight 4 wide.
            if (part1 ? pages[page].offsetArrow : part2pages[page].offsetArrow)
                arrow.position = hilight.position + new Vector3(hilight.lossyScale.x * (part1 ? pages[page].arrowPosition.x : part2pages[page].arrowPosition.x), hilight.lossyScale.y * (part1 ? pages[page].arrowPosition.y : part2pages[page].arrowPosition.y), 0);
            else arrow.position = hilight.position + new Vector3(hilight.localScale.x / 2, 0,0);
        }
        if(!(part1 ? pages[page].hilightedObj : part2pages[page].hilightedObj))
        {
            arrow.localScale = Vector3.zero;
        }
        arrowText.text = part1 ? pages[page].arrowText : part2pages[page].arrowText;

        // Stored before the type checks because activePage reads this index.
        _activePage = page;
        if (activePage.type == TutorialPageType.Timeout)
        {
            StartCoroutine(TimeoutedPage());
        }
        if (activePage.type == TutorialPageType.PopupWait)
        {
            StartCoroutine(PopupWait());
        }
        // Swipe pages turn swiping back on after it was disabled at the top of this method.
        if (activePage.type == TutorialPageType.Swipe)
        {
            PaneSwipeNew.swipeDisabled = false;
        }
        Debug.Log("[Tutorial] Starting coroutine to disable waiting");
        // Started on GameDataHolder's instance, so StopAllCoroutines on this controller in
        // TutorialClick does not cancel it.
        GameDataHolder.instance.StartCoroutine(DisableWaiting());
    }

    IEnumerator DisableWaiting()
    {
        yield return new WaitForSeconds(0.3f);
        Debug.Log("[Tutorial] Disabling waiting");
        TutorialOnClick.waiting = false;
    }

    IEnumerator PopupWait()
    {
        // Polls once per frame until no popup is active.
        while (PopupHelper.PopupIsActive())
        {
            yield return null;
        }
        if (activePage.finishPartFlag)
        {
            // Writes the part 2 key whichever part is running.
            SecurePrefs.SetInt(tutorialPart2PrefsString, 1);
            SecurePrefs.Save();
        }
        StartCoroutine(Next());
    }

    IEnumerator WaitForInput()
    {
        // Gives the keyboard up to 3 seconds to appear. If it never does, the wait ends after that
        // time plus the final 0.3 s.
        float timeLeft = 3f;
        while (timeLeft > 0 && !TouchScreenKeyboard.visible)
        {
            yield return null;
            timeLeft -= Time.deltaTime;
        }

        while (TouchScreenKeyboard.visible)
        {
            yield return null;
        }

        yield return new WaitForSeconds(0.3f);
    }

    IEnumerator TimeoutedPage()
    {
        yield return new WaitForSeconds(activePage.timeout);
        StartCoroutine(Next());
    }

    /// <summary>
    /// Static so input handlers can advance the tutorial, but it still uses instance for coroutines
    /// and the overlay.
    /// </summary>
    public static IEnumerator Next()
    {
        yield return null;
        yield return null; //hack for waiting for new page to appear :D

        // Text input pages also wait for the on-screen keyboard to open and close.
        if (activePage.type == TutorialPageType.TextInput)
        {
            yield return instance.StartCoroutine(instance.WaitForInput());
        }

        if (activePage.hasNext)
        {
            ShowTutorial(instance._activePage + 1);
        }
        else
        {
            instance.tutorial.SetActive(false);
            GamePlayController.inputEnabled = true;
            PaneSwipeNew.swipeDisabled = false;
            MainMenuController.escapeEnabled = true;
            MainMenuController.inputEnabled = true;
            // Only the end of part 2 clears tutorialInProgress, so after part 1 Escape stays
            // blocked in the menu until part 2 finishes.
            if (!part1)
            {
                GameDataHolder.tutorialInProgress = false;
            }
        }
    }

    /// <summary>
    /// This and TutorialSwipeStart pass touch drag and touch down to the active page's
    /// PaneSwipeNew.
    /// </summary>
    public static void TutorialSwipeDrag()
    {
        (activePage.controlledScript as PaneSwipeNew).OnTouchDrag();
    }

    public static void TutorialSwipeStart()
    {
        (activePage.controlledScript as PaneSwipeNew).OnTouchDown();
    }

    public static void TutorialClick()
    {
        Debug.Log("[Tutorial] TutorialClick, page type:" + activePage.type);
        switch (activePage.type)
        {
            case TutorialPageType.Click:
            case TutorialPageType.TextInput:
                // Uses the same button raycast as the menu: layer 14, 50 units from the UI camera.
                var hits = Physics.RaycastAll(MainMenuController.instance.UICamera.ScreenPointToRay(Input.mousePosition), 50, 1 << 14);
                if (hits.Length > 0)
                {
                    for (int i = 0; i < hits.Length; i++)
                    {
                        Debug.Log("[Tutorial] hit!");
                        AbstractButton button = hits[i].collider.GetComponent(typeof(AbstractButton)) as AbstractButton;
                        if (button != null)
                        {
                            Debug.Log("[Tutorial] found script");
                            // A button gets the click only if the hit point lies inside the
                            // highlight box. For a box at (0, 0) sized 2 by 1, x must be within
                            // -1..1 and y within -0.5..0.5.
                            if (hits[i].point.x >= instance.hilight.position.x - instance.hilight.lossyScale.x / 2)
                            {
                                if (hits[i].point.x <= instance.hilight.position.x + instance.hilight.lossyScale.x / 2)
                                {
                                    if (hits[i].point.y >= instance.hilight.position.y - instance.hilight.lossyScale.y / 2)
                                    {
                                        if (hits[i].point.y <= instance.hilight.position.y + instance.hilight.lossyScale.y / 2)
                                        {
                                            Debug.Log("[Tutorial] click passed to script");
                                            button.OnClick();
                                            TutorialOnClick.clicked = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // A miss stops this controller's pending coroutines and reruns DisableWaiting,
                    // so waiting clears again after 0.3 s.
                    if (!TutorialOnClick.clicked)
                    {
                        instance.StopAllCoroutines();
                        instance.StartCoroutine(instance.DisableWaiting());
                    }
                }
                else
                {
                    instance.StopAllCoroutines();
                    instance.StartCoroutine(instance.DisableWaiting());
                }
                break;
            // Tap pages accept a tap anywhere.
            case TutorialPageType.Tap:
                TutorialOnClick.clicked = true;
                break;
            // The swipe ends by passing the touch release to the page's PaneSwipeNew.
            case TutorialPageType.Swipe:
                (activePage.controlledScript as PaneSwipeNew).OnTouchUp();
                break;
        }
    }
}
