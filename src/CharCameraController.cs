using UnityEngine;

/// <summary>
/// The player preview: shows the male or the female model. The gender is kept, so a controller
/// that wakes after the gender buttons still shows the right one.
/// </summary>
public class CharCameraController : MonoBehaviour
{
	static CharCameraController instance;
	static Gender shownGender;

	public GameObject maleModel;
	public GameObject femaleModel;

	void Awake()
	{
		instance = this;
		Show();
	}

	public static void SetGender(Gender g)
	{
		if (g != shownGender)
		{
			Debug.Log("[CharCamera] Showing the " + g + " model");
		}
		shownGender = g;

		if (instance != null)
		{
			instance.Show();
		}
	}

	void Show()
	{
		maleModel.SetActive(shownGender == Gender.Male);
		femaleModel.SetActive(shownGender == Gender.Female);
	}
}
