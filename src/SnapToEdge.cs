/*
 * Moves the object horizontally so that a block of totalWidth sits margin world units inside the
 * chosen edge of an orthographic UI camera.
 */
using UnityEngine;
using System.Collections;

public class SnapToEdge : MonoBehaviour 
{
	public SnapEdge edge;
	public int margin, totalWidth;
	public bool later;
	
	public Camera UICamera;
	
	void Start () 
	{
		// Runs the coroutine on GameDataHolder, so this object's active state does not stop it.
		GameDataHolder.instance.StartCoroutine(Init());
	}
	
	System.Collections.IEnumerator Init()
	{
		if(later)
		{
			yield return new WaitForSeconds(0.1f);
		}
		
		if(UICamera == null)
		{
			try
			{
				// If no UICamera-tagged object exists, GetComponent on null throws, and the popup
				// camera is used instead.
				UICamera = GameObject.FindWithTag("UICamera").GetComponent<Camera> ();
			}
			catch(System.NullReferenceException)
			{
				UICamera = GameObject.FindWithTag("PopupCamera").GetComponent<Camera>();
			}
		}
		
		Vector3 pos = transform.position;
		
		switch(edge)
		{
			case SnapEdge.Left:
				// orthographicSize times aspect is half the view width. For example, size 5,
				// aspect 2, width 4 and margin 1 give -10+2+1 = -7.
				pos.x = -UICamera.orthographicSize*UICamera.aspect+totalWidth/2f+margin;
				break;
			case SnapEdge.Right:
				pos.x = UICamera.orthographicSize*UICamera.aspect-totalWidth/2f-margin;
				break;
		}
		
		transform.position = pos;
	}
}
