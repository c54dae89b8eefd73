using UnityEngine;

/// <summary>
/// Base of objects picked by a touch (STouchSCamController): down when the touch begins on the
/// object, drag while it moves, up when it ends. The base does nothing.
/// </summary>
public class Touchable : MonoBehaviour
{
	public virtual void OnTouchDown()
	{
	}

	public virtual void OnTouchDrag()
	{
	}

	public virtual void OnTouchUp()
	{
	}
}
