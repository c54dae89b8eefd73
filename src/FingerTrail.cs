using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The finger's path during a swipe, kept as world points at the ball's depth in front of the level
/// camera. The object itself follows the finger, so a trail renderer on it draws the path.
/// </summary>
public class FingerTrail : MonoBehaviour
{
	private List<Vector3> points = new List<Vector3>();

	public void Init()
	{
		points.Clear();
		transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// Started on the first drag of a swipe; records one point a frame while the finger is down.
	/// </summary>
	public IEnumerator DrawFingerTrail()
	{
		points.Clear();

		while (Input.GetMouseButton(0))
		{
			float range = Mathf.Abs(Camera.main.transform.localPosition.z);
			Vector3 point = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, range));
			points.Add(point);
			transform.position = point;
			yield return null;
		}
	}

	public Vector3 GetFirstPoint()
	{
		if (points.Count == 0)
		{
			return transform.position;
		}
		return points[0];
	}

	public Vector3 GetLastPoint()
	{
		if (points.Count == 0)
		{
			return transform.position;
		}
		return points[points.Count - 1];
	}

	public Vector3 GetMiddlePoint()
	{
		if (points.Count == 0)
		{
			return transform.position;
		}
		return points[points.Count / 2];
	}

	/// <summary>
	/// Started once the shot is fired: the trail stays a moment, then it is cleared.
	/// </summary>
	public IEnumerator Reset()
	{
		yield return new WaitForSeconds(0.5f);
		points.Clear();
	}
}
