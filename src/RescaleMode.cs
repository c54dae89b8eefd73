/*
 * Two rescale modes: changeWidth at zero and changeHeight.
 */
using UnityEngine;

public enum RescaleMode {
	changeWidth,
	changeHeight 
}
