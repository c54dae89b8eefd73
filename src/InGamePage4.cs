/*
 * Shows the shots arrow and its text on each enable, setting the text to the shots-loss message.
 */
using UnityEngine;

public class InGamePage4 : MonoBehaviour
{	
	public GameObject shotsArrow;
	public GameObject shotsArrowText;
	
	void OnEnable()
	{
		shotsArrow.SetActive(true);
		shotsArrowText.SetActive(true);
		shotsArrowText.GetComponent<TextMesh>().text = "You loose shots for this";
	}
}
