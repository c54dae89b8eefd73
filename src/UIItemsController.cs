using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Builds the generated UI items (the older UI system) under its own object and keeps them by the
/// key CreateUIItem returns: 0, 1, 2... in the order they are made. Item positions and sizes are in
/// pixels of this object's space; items take this object's layer.
/// </summary>
public class UIItemsController : MonoBehaviour
{
	public static UIItemsController Instance;

	public Dictionary<int, UIItem> uiItemsDict = new Dictionary<int, UIItem>();

	void Awake()
	{
		Instance = this;
	}

	public int CreateUIItem(UIItem item)
	{
		GameObject go = new GameObject(item.name != string.Empty ? item.name : "UIItem" + item.ID);
		go.layer = gameObject.layer;
		go.transform.parent = transform;
		go.transform.localPosition = item.position;

		// The scale holds the item's size, so a collider of unit size covers it.
		Vector2 itemSize = item.buttonSize;
		if (itemSize.x == 0 && itemSize.y == 0 && item.size != string.Empty)
		{
			string[] wh = item.size.Split(',');
			itemSize = new Vector2(float.Parse(wh[0], CultureInfo.InvariantCulture), float.Parse(wh[1], CultureInfo.InvariantCulture));
		}
		go.transform.localScale = new Vector3(itemSize.x, itemSize.y, 1);

		// Every item has a text; the level timer writes into item 0's.
		if (item.textItem == null)
		{
			item.textItem = new UITextItem(go.AddComponent<TextMesh>());
		}

		if (item.action != null)
		{
			go.AddComponent<BoxCollider>();
			go.AddComponent<UIItemButton>().action = item.action;
		}

		go.SetActive(item.isVisible);
		item.transform = go.transform;

		int key = uiItemsDict.Count;
		uiItemsDict[key] = item;

		Debug.Log("[UIItemsController] Created " + go.name + " under key " + key);
		return key;
	}

	public UIItem GetUIItem(int id)
	{
		return uiItemsDict[id];
	}
}
