using UnityEngine;

/// <summary>
/// A ball type from the XML data or the saved data: stock, score modifier, effects and the paths
/// of its icon and ball textures under Textures/UISystem/.
/// </summary>
[System.Serializable]
public class Ball : GameItem
{
	public int quantity;
	public float scoreModifier;
	public int effect;
	public int reflectEffect;
	public string iconTextureName;
	public string objTextureName;
	public Texture2D objTexture;

	public Ball(int quantity, float scoreModifier, int effect, int reflectEffect, string iconTexture, string ballTexture, string ballName = null)
	{
		this.quantity = quantity;
		this.scoreModifier = scoreModifier;
		this.effect = effect;
		this.reflectEffect = reflectEffect;
		iconTextureName = iconTexture;
		objTextureName = ballTexture;
		name = ballName;
	}

	public override void SetID(int i)
	{
		ID = i;
	}

	public override void SetName(string n)
	{
		name = n;
	}
}
