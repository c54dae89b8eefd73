/// <summary>
/// Obstacle kinds in a level (GameTrigger.type, Blocker.blockerType). Shields and the trash bin are
/// the targets that count for winning; boxes are knocked away, TNT boxes blow up, the balloon pops,
/// Gate and GateBack are parts of the goal.
/// </summary>
public enum Type
{
	ShieldSmall,
	ShieldMedium,
	ShieldBig,
	Trash,
	BoxSmall,
	BoxMedium,
	BoxBig,
	BoxTNTSmall,
	BoxTNTMedium,
	BoxTNTBig,
	Baloon,
	Gate,
	GateBack
}
