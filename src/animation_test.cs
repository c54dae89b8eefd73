/*
 * Plays camera_anim2 or camera_anim3 on request until CancelAnim stops the current animation and
 * blocks any further plays.
 */
using UnityEngine;

public class animation_test : MonoBehaviour {
	
	bool cancelAnim = false;
	
	void CancelAnim()
	{
		cancelAnim = true;
		animation.Stop();
	}
	
	
	void AnimTest()
	{
		if (!cancelAnim)
		{
			animation.Play("camera_anim2");
		}
	}
	
	void AnimTest2()
	{
		if (!cancelAnim)
		{
			animation.Play("camera_anim3");
		}
	}
}
