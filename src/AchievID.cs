/*
 * AchievID values fall in two ranges: ten numbered 0 to 9, then eight challenge-group values
 * numbered 101 to 108, so the ranges never overlap.
 */
using UnityEngine;
using GooglePlayGames;


public enum AchievID {

	SingleShotTargets1 = 0,
	SingleShotTargets2 = 1,
	SingleSessionGolds1 = 2,
	SingleSessionGolds2 = 3,
	Cartons1 = 4,
	Cartons2 = 5,
	Cartons3 = 6,
	TNT1 = 7,
	TNT2 = 8,
	TNT3 = 9,
	ChallengeGroup1Completed = 101,
	ChallengeGroup2Completed = 102,
	ChallengeGroup3Completed = 103,
	ChallengeGroup4Completed = 104,
	ChallengeGroup5Completed = 105,
	ChallengeGroup6Completed = 106,
	ChallengeGroup7Completed = 107,
	ChallengeGroup8Completed = 108

}
