using UnityEngine;

/// <summary>
/// One shot, as SwipeCatcher works it out from a swipe: world points of the swipe's start, of the
/// aim at the goal plane and of the bent middle of the flight. BallControll flies the ball by it.
/// </summary>
public class CurveParams
{
	public Vector3 endPos;
	public Vector3 curveMiddlePoint;
	public Vector3 curveGatePoint;
	public int gateEndSide;
	public int curveType;
	public float curveIntensity;
	public Vector3 startPoint;

	/// <summary>
	/// curveGatePoint is where the first direction of the curve meets the goal plane, gateEndSide the
	/// side (-1, 0, 1) of the aim from the middle line, curveType is always 0 from SwipeCatcher.
	/// </summary>
	public CurveParams(Vector3 endPos, Vector3 curveMiddlePoint, Vector3 curveGatePoint, int gateEndSide, int curveType, float curveIntensity, Vector3 startPoint)
	{
		this.endPos = endPos;
		this.curveMiddlePoint = curveMiddlePoint;
		this.curveGatePoint = curveGatePoint;
		this.gateEndSide = gateEndSide;
		this.curveType = curveType;
		this.curveIntensity = curveIntensity;
		this.startPoint = startPoint;
	}
}
