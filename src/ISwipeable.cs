/*
 * Contract for objects that take a swipe as a Vector3 position delta.
 */
using UnityEngine;

public interface ISwipeable {

	void OnSwipe(Vector3 deltaPosition);
	
}
