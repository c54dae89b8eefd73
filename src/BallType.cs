/*
 * Ball kinds with explicit values; 1 and 2 are skipped, so Bonus is 3.
 */
using UnityEngine;

public enum BallType {
	Basic = 0,
	Bonus = 3,
	Fire = 4,
	Rocket = 5,
	Ghost = 6,
	Small = 7,
	Fat = 8,
	Quick = 9
}
