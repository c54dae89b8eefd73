/*
 * Tutorial page that blocks gameplay input while shown; Awake runs the same setup as OnEnable. On
 * mouse release it restores input, hides itself, and shows the tutorial renderer, tutorialInfo
 * entry 1 and the shots arrow with its text.
 */
using UnityEngine;

public class InGamePage1 : MonoBehaviour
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
			InGameTutorialUIController.tutorial.renderer.enabled = true;
			gameObject.SetActive(false);
			InGameTutorialUIController.instance.tutorialInfo[1].SetActive(true);
			shotsArrow.SetActive(true);
			shotsArrowText.SetActive(true);
		}	
	}
}
