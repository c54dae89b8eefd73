/*
 * Create loads the prefab and instantiates it; its Awake marks the prompt as shown for this
 * session. Rating opens the store and closes the popup. Declining saves the choice and switches to
 * the thanks group. OK and Later only close it, so Later saves nothing.
 */
using UnityEngine;

public class RatingPopup : MonoBehaviour
{
	private const string prefabPath = "prefabs/RatePopup";

	public TextMesh rateLabel;

	public TextMesh thanksLabel;

	public GameObject rateGroup;

	public GameObject thanksGroup;

	public static void Create ()
	{
		Instantiate (Resources.Load (prefabPath));
	}

	private void Awake ()
	{
		Init ();
	}

	public void Init ()
	{
		RatingManager.HasShown ();
	}

	public void GoodRateAction ()
	{
		RatingManager.Rate ();
		Destroy (gameObject);
	}

	public void BadRateAction ()
	{
		RatingManager.DontEverRate ();
		rateGroup.SetActive (false);
		thanksGroup.SetActive (true);
	}

	public void OKAction ()
	{
		Destroy (gameObject);
	}

	public void LaterAction ()
	{
		Destroy (gameObject);
	}
}
