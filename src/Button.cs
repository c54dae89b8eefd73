/*
 * Touching it calls the named method on the control object.
 */
using UnityEngine;

public class Button : Touchable
{
	public MonoBehaviour control;

	public string methodToCall;

	public override void OnTouchDown ()
	{
		control.Invoke(methodToCall, 0);
	}
}
