/// <summary>
/// The places on a player that equipment images are kept for.
/// </summary>
public enum EquipmentSlot
{
	Head,
	RightHand,
	LeftHand
}
