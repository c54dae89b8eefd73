/*
 * Contract for objects that react to a click through a parameterless OnClick.
 */
using UnityEngine;

public interface IClickable {

	void OnClick();
	
}
