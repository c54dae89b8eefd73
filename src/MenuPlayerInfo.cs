using UnityEngine;

/// <summary>
/// A player on the menu's player page with the images of its equipment, one list per slot.
/// </summary>
public class MenuPlayerInfo : MonoBehaviour
{
	public Texture2D[] headImages;
	public Texture2D[] rightHandImages;
	public Texture2D[] leftHandImages;

	void Awake()
	{
		MainMenu.menuPlayerInfos.Add(this);
	}

	void OnDestroy()
	{
		MainMenu.menuPlayerInfos.Remove(this);
	}

	/// <summary>
	/// The index-th image of the slot.
	/// </summary>
	public Texture2D GetPlayerImage(int index, EquipmentSlot slot)
	{
		switch (slot)
		{
			case EquipmentSlot.Head:
				return headImages[index];
			case EquipmentSlot.RightHand:
				return rightHandImages[index];
			default:
				return leftHandImages[index];
		}
	}
}
