using UnityEngine;

/// <summary>
/// One shot, as SwipeCatcher works it out from a swipe: world points of the swipe's start, of the
/// aim at the goal plane and of the bent middle of the flight. BallControll flies the ball by it.
/// </summary>
public class CurveParams
{
	public Vector3 endPos;
	public Vector3 curveMiddlePoint;
	public Vector3 startPoint;

	/// <summary>
	/// SwipeCatcher also hands on where the first direction of the curve meets the goal plane, the
	/// side of the aim from the middle line, a curve type and its intensity; the flight needs none.
	/// </summary>
	public CurveParams(Vector3 endPos, Vector3 curveMiddlePoint, Vector3 curveGatePoint, int gateEndSide, int curveType, float curveIntensity, Vector3 startPoint)
	{
		this.endPos = endPos;
		this.curveMiddlePoint = curveMiddlePoint;
		this.startPoint = startPoint;
	}
}
