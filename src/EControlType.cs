/*
 * Control kinds: none at zero, then button and listButton.
 */
using UnityEngine;

public enum EControlType {
	none,
	button,
	listButton
}
