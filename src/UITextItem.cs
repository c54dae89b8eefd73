using UnityEngine;

/// <summary>
/// The text of a UIItem.
/// </summary>
public class UITextItem
{
	TextMesh textMesh;

	public UITextItem(TextMesh textMesh)
	{
		this.textMesh = textMesh;
	}

	public TextMesh GetTextMesh()
	{
		return textMesh;
	}
}
