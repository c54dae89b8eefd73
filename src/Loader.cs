using UnityEngine;

/// <summary>
/// The loading screen of scene 0: shown by the first MainLoader, its text advances with each
/// startup step, and it is hidden once the menu is in place.
/// </summary>
public class Loader : MonoBehaviour
{
	public static Loader instance;

	public TextMesh loadingText;
	/// <summary>
	/// Steps of a normal start; the shown percentage stops at 100.
	/// </summary>
	public int totalSteps = 14;

	private int step;

	void Awake()
	{
		instance = this;
	}

	public void ShowLoader()
	{
		step = 0;
		gameObject.SetActive(true);
		ShowStep();
	}

	public void UpdateLoadingText()
	{
		step++;
		ShowStep();
	}

	/// <summary>
	/// done fills the progress, hide takes the screen away; the screen has no fade to run, so fade
	/// changes nothing.
	/// </summary>
	public void HideLoader(bool done, bool hide, bool fade)
	{
		if (done)
		{
			step = totalSteps;
			ShowStep();
		}
		if (hide)
		{
			gameObject.SetActive(false);
			Debug.Log("[Loader] Hidden");
		}
	}

	private void ShowStep()
	{
		string text = "Loading " + System.Math.Min(100, step * 100 / totalSteps) + "%";
		if (loadingText != null)
		{
			loadingText.text = text;
		}
		Debug.Log("[Loader] " + text);
	}
}
