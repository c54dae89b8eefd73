/*
 * Serializable level and menu kinds with none at zero, so an unset field reads as none; MainLoader
 * sets mainMenu once startup finishes.
 */
using UnityEngine;
using System;

[Serializable]
public enum ELevelType
{
	none,
	mainMenu,
	trainingLevel,
	tournamentLevel,
	challengeLevel,
	shop,
	playerSelection,
	settings,
	trainingMenu,
	tournamentMenu,
	challengeMenu,
	playMenu,
	eliminationMenu,
	ballMenu,
	achievements,
	openID,
    levelSelection
}
