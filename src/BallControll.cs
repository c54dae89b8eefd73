using UnityEngine;

/// <summary>
/// Flies the ball (the object named "Ball", with a rigidbody and a collider) along the swipe's
/// curve: from where it lies, bent through the swipe's middle point, to the aim on the goal plane.
/// Each frame its velocity is set to reach the next point of the curve, so the physics moves it and
/// tests the contacts along the way; hit objects may read and change that velocity. It leaves the
/// curve at the first solid contact or at the end of the curve and flies on under gravity. At rest
/// it is kinematic.
/// </summary>
public class BallControll : MonoBehaviour
{
	/// <summary>
	/// Flight speed along the curve, in units a second.
	/// </summary>
	public float speed = 20f;

	private Vector3 startPosition;
	private Quaternion startRotation;

	private bool onCurve;
	private float t;
	private float flightTime;
	private Vector3 p0;
	private Vector3 p1;
	private Vector3 p2;

	void Awake()
	{
		startPosition = transform.position;
		startRotation = transform.rotation;
		rigidbody.isKinematic = true;
		rigidbody.velocity = Vector3.zero;
	}

	public void ShootBall(CurveParams c)
	{
		Vector3 end = c.endPos;
		// The aim stays above the ground.
		end.y = Mathf.Clamp(end.y, 0.1f, float.PositiveInfinity);

		// The swipe's bend, measured from the middle of the straight swipe, is put on the middle of
		// the ball's own straight path.
		Vector3 bend = c.curveMiddlePoint - (c.startPoint + c.endPos) * 0.5f;
		Vector3 middle = (transform.position + end) * 0.5f + bend;

		// A quadratic curve through the middle point at its half way.
		p0 = transform.position;
		p2 = end;
		p1 = middle * 2f - (p0 + p2) * 0.5f;

		flightTime = Mathf.Max(Vector3.Distance(p0, p2) / speed, 0.1f);
		t = 0f;
		onCurve = true;

		rigidbody.isKinematic = false;
		rigidbody.useGravity = false;
		rigidbody.velocity = Tangent(0f);

		Debug.Log("[Ball] shot from " + p0 + " through " + middle + " to " + p2);
	}

	public void Reset()
	{
		// A ball that dropped into the bin was hidden there.
		gameObject.SetActive(true);
		onCurve = false;
		rigidbody.isKinematic = true;
		rigidbody.velocity = Vector3.zero;
		transform.position = startPosition;
		transform.rotation = startRotation;
	}

	void Update()
	{
		if (!onCurve || Time.deltaTime <= 0f)
		{
			return;
		}

		t += Time.deltaTime / flightTime;
		if (t >= 1f)
		{
			// The last step goes on through the end point at the curve's final speed.
			rigidbody.velocity = Tangent(1f);
			LeaveCurve();
			return;
		}

		rigidbody.velocity = (Point(t) - transform.position) / Time.deltaTime;
	}

	void OnCollisionEnter(Collision collision)
	{
		if (onCurve)
		{
			LeaveCurve();
		}
	}

	/// <summary>
	/// The velocity is left as it is, since the object hit may just have changed it.
	/// </summary>
	private void LeaveCurve()
	{
		onCurve = false;
		rigidbody.useGravity = true;
	}

	private Vector3 Point(float u)
	{
		float v = 1f - u;
		return p0 * (v * v) + p1 * (2f * v * u) + p2 * (u * u);
	}

	private Vector3 Tangent(float u)
	{
		return ((p1 - p0) * (2f * (1f - u)) + (p2 - p1) * (2f * u)) / flightTime;
	}
}
