using UnityEngine;

/// <summary>
/// On the in-game UI of a level (MainLoader.inGameUI): a tap released over a clickable UI object
/// (layer 14, as in the menu) goes to its IClickable, such as PauseButton or a ball icon, and a tap
/// on the ball menu's icon opens that menu; Escape
/// opens or closes the pause popup.
/// </summary>
public class InGameUIClickController : MonoBehaviour
{
	/// <summary>
	/// The swipe hint that level 0 shows; the level controller shows and hides it.
	/// </summary>
	public static GameObject tutorial;

	public GameObject tutorialHint;

	/// <summary>
	/// The camera of the in-game UI: the camera tagged UICamera.
	/// </summary>
	private Camera uiCamera;

	void Awake()
	{
		tutorial = tutorialHint;
	}

	void Start()
	{
		uiCamera = GameObject.FindWithTag("UICamera").GetComponent<Camera>();
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && PauseButton.pauseEnabled)
		{
			PopupHelper.PauseMenu();
			return;
		}

		if (!GamePlayController.inputEnabled)
		{
			return;
		}

		if (Input.GetMouseButtonUp(0))
		{
			RaycastHit[] hits = Physics.RaycastAll(uiCamera.ScreenPointToRay(Input.mousePosition), 50, 1 << 14);
			for (int i = 0; i < hits.Length; i++)
			{
				IClickable clickable = hits[i].collider.GetComponent(typeof(IClickable)) as IClickable;
				// The ball menu's icon opens its menu.
				BallMenu ballMenu = FindObjectOfType<BallMenu>();
				if (ballMenu != null && hits[i].collider.gameObject == ballMenu.ballMenuIcon)
				{
					BallMenu.Open();
				}
				if (clickable != null)
				{
					Debug.Log("[InGameUI] click on " + hits[i].collider.name);
					clickable.OnClick();
				}
			}
		}
	}
}
