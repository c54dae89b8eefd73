using UnityEngine;

/// <summary>
/// The training level's tutorial UI (MainLoader.tutorialUI, placed by LevelControllerTutorial): the
/// pages in their order, the failure page, and the animated hand that shows the swipe.
/// </summary>
public class InGameTutorialUIController : MonoBehaviour
{
	public static InGameTutorialUIController instance;

	/// <summary>
	/// The animated hand (the object of tutorialAnimationController).
	/// </summary>
	public static GameObject tutorial;

	/// <summary>
	/// The pages in order; only the first is active at the start.
	/// </summary>
	public GameObject[] tutorialInfo;

	/// <summary>
	/// Shown over the current page after a shot that missed.
	/// </summary>
	public GameObject failedPage;

	public TutorialAnimation tutorialAnimationController;

	void Awake()
	{
		instance = this;
		tutorial = tutorialAnimationController.gameObject;
	}
}
