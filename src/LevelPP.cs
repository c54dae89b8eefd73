/*
 * Plain per-level record holding the win flag, lock times and lock flags, three scores and the
 * current try count.
 */
using UnityEngine;

public class LevelPP {
	
	public int isWon;
	public string lockTime;
	public string playedtime;
	public bool isLockedByTime;
	public bool isLockedByPoints;
	public int scoreGoals;
	public int scoreSaves;
	public int scoreTrophies;
	public int currentTries;
}
