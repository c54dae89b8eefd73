using UnityEngine;

/// <summary>
/// Description of a generated UI item (the older UI system); UIItemsController builds its object.
/// Of the values given, the builder uses the id, name, visibility, position (pixels under the
/// controller), size (buttonSize, or the "w,h" size string when buttonSize is zero), text and
/// action.
/// </summary>
public class UIItem
{
	public int ID;
	public string name;
	public bool isVisible;
	public Vector3 position;
	public Vector2 buttonSize;
	public string size;
	public UITextItem textItem;
	public UIAction action;

	/// <summary>
	/// The built object, set by UIItemsController.
	/// </summary>
	public Transform transform;

	public UIItem(int ID, string name, int panelID, bool isVisible, int imgConfig, EsnapType snap, EsnapType snap2, Vector3 position, int actionChanger, Vector2 buttonSize, string size, int imgType, bool doPlainColor, string texturePath, Texture2D objTexture, ETextureStyle textureStyle, ELayuotChildren layoutChildren, UIBorder border, UITextItem textItem, UIAction action, UIStateActions stateActions, bool isLocked, ElistType listType, bool doLayout)
	{
		this.ID = ID;
		this.name = name;
		this.isVisible = isVisible;
		this.position = position;
		this.buttonSize = buttonSize;
		this.size = size;
		this.textItem = textItem;
		this.action = action;
	}

	public Transform GetTransform()
	{
		return transform;
	}

	public UITextItem GetText()
	{
		return textItem;
	}
}
