/*
 * Serializable edge choice: Left at zero and Right at one.
 */
using UnityEngine;
using System;

[Serializable]
public enum SnapEdge {
	Left,
	Right
}
