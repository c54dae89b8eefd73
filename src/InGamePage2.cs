/*
 * On disable, hides the shots arrow and its text, shows the tutorial renderer, and restarts the
 * tutorial animation toward (-300,0,0) with a 3 second wait afterwards.
 */
using UnityEngine;

public class InGamePage2 : MonoBehaviour
{	
	public GameObject shotsArrow;
	public GameObject shotsArrowText;
	
	void OnDisable()
	{
		shotsArrow.SetActive(false);
		shotsArrowText.SetActive(false);
		InGameTutorialUIController.tutorial.renderer.enabled = true;
		InGameTutorialUIController.instance.tutorialAnimationController.endPoint = new Vector3(-300,0,0);
		InGameTutorialUIController.instance.tutorialAnimationController.waitTimeAfter = 3f;
		InGameTutorialUIController.instance.tutorialAnimationController.ResetAnimation();
	}
}
