/*
 * Blocks gameplay input while shown. On mouse release it restores input, hides itself and shows
 * the shots arrow and its text, but activates no further tutorial page.
 */
using UnityEngine;

public class InGamePageFailed : MonoBehaviour
{
	public GameObject shotsArrow;
	public GameObject shotsArrowText;
	
	void Awake()
	{
		OnEnable();
	}
	
	void OnEnable()
	{
		Debug.Log("[Tutorial] Tutorial page 1 enable");
		GamePlayController.inputEnabled = false;
	}
	
	void Update()
	{
		if (Input.GetMouseButtonUp(0))
		{
			GamePlayController.inputEnabled = true;
			gameObject.SetActive(false);
			shotsArrow.SetActive(true);
			shotsArrowText.SetActive(true);
		}	
	}
}
