/*
 * Tournament state: the current level, four contestant slots, a progress flag, and per-level UI
 * containers appended through AddUIItemsForPoints.
 */
using System.Collections.Generic;
using UnityEngine;
public class TournamentInfo
{
	public int currentLevel;
	
	public List<TournamentUIContainers> uiItems = new List<TournamentUIContainers>();
	/// <summary>
	/// Four slots, each null until it is assigned.
	/// </summary>
	public Player[] contestants = new Player[4];
	
	public bool tournamentInProgress;
	
	private int tournamentProgress;
	
	public void AddUIItemsForPoints(TournamentUIContainers u){
		uiItems.Add(u);
	}
}
public class TournamentUIContainers
{
	public int buttonPlay;
	public int textTries;

	/// <summary>
	/// Every slot in both arrays starts at -1 instead of the default 0.
	/// </summary>
	public int[] rewards = new int[] {-1,-1,-1,-1,-1,-1,-1,-1,-1};
	public int[] points = new int[] {-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1};
}
