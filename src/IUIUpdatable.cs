/*
 * Contract for objects that refresh their interface through UpdateUI.
 */
using UnityEngine;

public interface IUIUpdatable {

	void UpdateUI();
}
