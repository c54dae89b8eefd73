/*
 * Builds one root UI item sized to a reference resolution, then scales it uniformly toward the
 * real screen. Start picks the reference size and creates the item, ScaleUI chooses an axis and
 * direction from how the screen differs from that size, and Scale rescales the root transform
 * along that axis.
 */
using UnityEngine;
using System.Collections.Generic;

public class tempScript : MonoBehaviour {
	public Vector2 customScreenSize;
	
	private Vector2 screenSize;
	
	List<Transform> items = new List<Transform>();
	
	
	// Use this for initialization
	void Start ()
	{
        // Either dimension below 10 counts as unset, and the real screen size is used instead.
        if (customScreenSize.x < 10 || customScreenSize.y < 10)
        {
            screenSize = new Vector2(Screen.width, Screen.height);
        }
        else
        {
            screenSize = customScreenSize;
        }
		
		// The root item is snapped upper-left at the origin and sized to screenSize; its transform
		// becomes items[0], the only entry that Scale touches.
		int rootItemKey = UIItemsController.Instance.CreateUIItem(new UIItem(1,string.Empty,-1,true,-1,EsnapType.upperLeft,EsnapType.upperLeft,new Vector3(),0,screenSize,string.Empty,0,false,null,null,ETextureStyle.none,ELayuotChildren.none,null,null,null,null,false,ElistType.vertical,false));
		items.Add(UIItemsController.Instance.GetUIItem(rootItemKey).GetTransform());
		
		ScaleUI();
	}
	
	void ScaleUI()
	{
		EscaleType eType = EscaleType.none;
		// The Up branch runs only when the screen is larger in both dimensions; it scales along
		// the axis with the smaller excess. Example: reference 800x480 on a 1280x720 screen has
		// excesses of 480 and 240, so scaleYUp is chosen.
		if (Screen.width > screenSize.x && Screen.height > screenSize.y)
		{
			if ((Screen.width - screenSize.x) >= (Screen.height - screenSize.y))
			{
				eType = EscaleType.scaleYUp;
			}
			else
			{
				eType = EscaleType.scaleXUp;
			}
			
		}
		else
		{
			// Covers every other case, including screens that are larger on one axis and smaller
			// on the other. Example: reference 1000x500 on a 1200x400 screen gives -200 >= 100,
			// which is false, so scaleYDown is chosen.
			if ((screenSize.x - Screen.width) >= (screenSize.y - Screen.height))
			{
				eType = EscaleType.scaleXDown;
			}
			else
			{
				eType = EscaleType.scaleYDown;
			}
		}
		
		Scale(eType);
	}
	
	void Scale(EscaleType scaleType)
	{
		Debug.Log("Scaling" + scaleType);
		// zoomLevel stays 1 for none and the XY values, which have no case, so those leave the
		// scale unchanged.
		float zoomLevel = 1;
		Vector3 localScale = new Vector3();
		switch (scaleType)
		{
		case EscaleType.scaleXUp :
			localScale = items[0].localScale;
			// All three axes are multiplied by the same factor, so the chosen axis ends up equal
			// to the screen size in pixels. Example: localScale (2,2,2) on a 1280-wide screen
			// gives a zoom of 640 and a scale of (1280,1280,1280).
			zoomLevel = Screen.width / localScale.x;
			Debug.Log("Scaling: " + zoomLevel);
			items[0].localScale = new Vector3(localScale.x * zoomLevel, localScale.y * zoomLevel, localScale.z * zoomLevel);
			break;
		case EscaleType.scaleYUp :
			localScale = items[0].localScale;
			zoomLevel = Screen.height / localScale.y;
			Debug.Log("Scaling: " + zoomLevel);
			items[0].localScale = new Vector3(localScale.x * zoomLevel, localScale.y * zoomLevel, localScale.z * zoomLevel);
			break;
		case EscaleType.scaleXDown :
			localScale = items[0].localScale;
			Debug.Log("Scaling: " + zoomLevel);
			zoomLevel = Screen.width / localScale.x;
			items[0].localScale = new Vector3(localScale.x * zoomLevel, localScale.y * zoomLevel, localScale.z * zoomLevel);
			break;
		case EscaleType.scaleYDown :
			localScale = items[0].localScale;
			Debug.Log("Scaling: " + zoomLevel);
			zoomLevel = Screen.height / localScale.y;
			items[0].localScale = new Vector3(localScale.x * zoomLevel, localScale.y * zoomLevel, localScale.z * zoomLevel);
			break;
		}
	}
	
}
