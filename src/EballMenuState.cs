/*
 * Ball menu states: notBuilded at zero, closed, opened, closing and opening.
 */
using UnityEngine;

public enum EballMenuState{
	notBuilded,
	closed,
	opened,
	closing,
	opening
}
