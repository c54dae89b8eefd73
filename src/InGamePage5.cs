/*
 * Hides the shots arrow and its text whenever this page is disabled.
 */
using UnityEngine;

public class InGamePage5 : MonoBehaviour
{	
	public GameObject shotsArrow;
	public GameObject shotsArrowText;
	
	void OnDisable()
	{
		shotsArrow.SetActive(false);
		shotsArrowText.SetActive(false);
	}
}
