/*
 * Three play outcomes: continuePlay at zero, then won and lost.
 */
using UnityEngine;

public enum EGamePlayWinState {
	continuePlay,
	won,
	lost
}
