/*
 * Reward kinds; REWARD_TYPES_COUNT comes last, so its value 10 equals the number of members before
 * it.
 */
using UnityEngine;

public enum ERewardType {
	none,
	water,
	vipCard,
	BonusBall,
	FireBall,
	RocketBall,
	GhostBall,
	SmallBall,
	FatBall,
	QuickBall,
	REWARD_TYPES_COUNT
}
