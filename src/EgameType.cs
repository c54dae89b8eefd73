/*
 * Two game kinds: shooting at zero and keeping at one.
 */
using UnityEngine;

public enum EgameType {
	shooting,
	keeping
}
