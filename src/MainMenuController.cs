/*
 * Reads pointer input in menu scenes and turns it into button clicks or swipes on UI colliders on
 * layer 14, and maps Escape to closing a popup or going back. A release counts as a click only if
 * the pointer never passed the dead zone during that press. Once past it, every held frame sends
 * the offset from the press point to swipeable objects under the pointer. Start waits until the
 * end of the frame before wiring the home page and the shop, so the other scene scripts have set
 * their instances first.
 */
using UnityEngine;
using System.Collections;

public class MainMenuController : MonoBehaviour {

    public static MainMenuController instance;

    /// <summary>
    /// Computed once when the class is first used: one twentieth of the screen width, e.g. 54
    /// pixels on a 1080-pixel-wide screen.
    /// </summary>
    static int swipeDeadZone = Screen.width / 20;
    const int swipeSpeed = 1;
    Vector3 swipeStart, swipeEnd;
    bool swipeStarted = false;

    /// <summary>
    /// Looks the camera up by tag on every access.
    /// </summary>
    public Camera UICamera
    {
        get
        {
            return GameObject.FindWithTag("UICamera").GetComponent<Camera>();
        }
    }

    static bool _inputEnabled = false;
    /// <summary>
    /// The stored flag is only half of the answer. While WinLooseInfo.infoPresent is true this
    /// reads false even if true was set, and the stored value returns once the info is gone.
    /// </summary>
    public static bool inputEnabled
    {
        get
        {
            return _inputEnabled && !WinLooseInfo.infoPresent;
        }
        set
        {
            _inputEnabled = value;
        }
    }

    static bool _escapeEnabled = false;
    public static bool escapeEnabled
    {
        get
        {
            return _escapeEnabled && !WinLooseInfo.infoPresent;
        }
        set
        {
            _escapeEnabled = value;
        }
    }

    /// <summary>
    /// Static, so the home page is registered only once per run even when the menu scene loads
    /// again.
    /// </summary>
    static bool activePagesSetUp = false;

    IEnumerator Start () {
        instance = this;
        yield return new WaitForEndOfFrame();
        if (!activePagesSetUp)
        {
            BasicButton.activePages[0] = GameObject.Find("HomeImage");
            activePagesSetUp = true;
        }
        ShopUIController.instance.Init();
        yield return new WaitForEndOfFrame();
        PlayerInfoController.UpdateAll();
        AdManager.TryShowBanner();
    }
      
    void Update()
    {
        // Only scenes 0, 6, 11 and the results scene handle menu input.
        if (Application.loadedLevel != 6 && Application.loadedLevel != 0 && Application.loadedLevel != (int)ELevels.results && Application.loadedLevel != 11)
        {
            return;
        }
        if (inputEnabled)
        {
            if (Input.GetMouseButtonDown(0))
                swipeStart = Input.mousePosition;

            if (Input.GetMouseButtonUp(0))
            {
                swipeEnd = Input.mousePosition;
                if (!swipeStarted)
                {
                    // Every button under the release point within 50 units gets OnClick, not only
                    // the nearest one.
                    RaycastHit[] hits = Physics.RaycastAll(UICamera.ScreenPointToRay(swipeEnd), 50, 1 << 14);

                    for (int i = 0; i < hits.Length; i++)
                    {
                        AbstractButton button = hits[i].collider.GetComponent(typeof(AbstractButton)) as AbstractButton;
                        if (button != null)
                        {
                            button.OnClick();
                        }
                    }
                }
                swipeStarted = false;
            }

            if (Input.GetMouseButton(0))
            {
                // The frame that crosses the dead zone only starts the swipe; offsets are sent
                // from the next held frame on.
                if (!swipeStarted && Vector3.Distance(swipeStart, Input.mousePosition) > swipeDeadZone)
                {
                    swipeStarted = true;
                }
                else
                {
                    if (swipeStarted)
                    {
                        // The ray goes through the current pointer position.
                        RaycastHit[] hits = Physics.RaycastAll(UICamera.ScreenPointToRay(Input.mousePosition), 10, 1 << 14);
                        for (int i = 0; i < hits.Length; i++)
                        {
                            // Only the first MonoBehaviour on the collider is checked for
                            // ISwipeable.
                            MonoBehaviour obj = hits[i].collider.GetComponent(typeof(MonoBehaviour)) as MonoBehaviour;
                            if (obj is ISwipeable)
                            {
                                (obj as ISwipeable).OnSwipe((Input.mousePosition - swipeStart) * swipeSpeed);
                            }
                        }
                    }
                }

            }
        }
        // Escape does nothing while a tutorial is in progress.
        if (Input.GetKeyDown(KeyCode.Escape) && escapeEnabled && !GameDataHolder.tutorialInProgress)
        {
            if (PopupHelper.PopupIsActive())
            {
                PopupHelper.ClosePopup();
            }
            else
                BackButton.Back();
        }
    }
}
