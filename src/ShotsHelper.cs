/*
 * Shows the shot count on the last-awakened instance; calls made before any Awake do nothing.
 */
using UnityEngine;

public class ShotsHelper : MonoBehaviour 
{
	static ShotsHelper _instance;
	public TextMesh numText;
	
	void Awake()
	{
		_instance = this;
	}
	
	public static void UpdateShotsLeft(int shots)
	{
		if(_instance == null)
			return;
		
		_instance.numText.text = "Shots: "+shots;
	}
}
