// Part of the stand-in for Unity 4 physics (no Unity counterpart): a collider in world space, either a sphere or an
// oriented box, with the ray and overlap tests that Physics uses.
namespace UnityEngine
{
	internal struct ColliderShape
	{
		private bool isBox;
		public Vector3 center;
		private float radius;
		private Vector3 half;
		private Vector3 ax, ay, az;

		public static ColliderShape Sphere(Vector3 center, float radius)
		{
			ColliderShape s = new ColliderShape();
			s.center = center;
			s.radius = radius;
			return s;
		}

		public static ColliderShape Box(Vector3 center, Vector3 half, Quaternion rotation)
		{
			ColliderShape s = new ColliderShape();
			s.isBox = true;
			s.center = center;
			s.half = half;
			s.ax = rotation * Vector3.right;
			s.ay = rotation * Vector3.up;
			s.az = rotation * Vector3.forward;
			return s;
		}

		public ColliderShape Moved(Vector3 offset)
		{
			ColliderShape s = this;
			s.center += offset;
			return s;
		}

		// The smallest half-extent: how far the shape may move in one sub-step without skipping a thin collider.
		public float MinExtent { get { return isBox ? Mathf.Min(half.x, Mathf.Min(half.y, half.z)) : radius; } }

		Vector3 Axis(int i) { return i == 0 ? ax : (i == 1 ? ay : az); }

		// Where the ray enters the shape; a ray that starts inside does not hit it (as in Unity).
		public bool Raycast(Ray ray, out float distance, out Vector3 normal)
		{
			distance = 0f;
			normal = Vector3.zero;
			if (!isBox)
			{
				Vector3 oc = ray.origin - center;
				float b = Vector3.Dot(oc, ray.direction);
				float c = Vector3.Dot(oc, oc) - radius * radius;
				float disc = b * b - c;
				if (c <= 0f || disc < 0f)
					return false;
				float t = -b - Mathf.Sqrt(disc);
				if (t < 0f)
					return false;
				distance = t;
				normal = (ray.GetPoint(t) - center).normalized;
				return true;
			}
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			Vector3 o = ray.origin - center;
			for (int i = 0; i < 3; i++)
			{
				Vector3 axis = Axis(i);
				float h = half[i];
				float oi = Vector3.Dot(o, axis), di = Vector3.Dot(ray.direction, axis);
				if (Mathf.Abs(di) < 1e-8f)
				{
					if (Mathf.Abs(oi) > h)
						return false;
					continue;
				}
				float t1 = (-h - oi) / di, t2 = (h - oi) / di;
				if (t1 > t2) { float tt = t1; t1 = t2; t2 = tt; }
				if (t1 > tmin) { tmin = t1; normal = di > 0f ? -axis : axis; }
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax)
					return false;
			}
			if (tmin < 0f)
				return false;
			distance = tmin;
			return true;
		}

		public static bool Overlap(ColliderShape a, ColliderShape b)
		{
			if (!a.isBox && !b.isBox)
			{
				float r = a.radius + b.radius;
				return (a.center - b.center).sqrMagnitude < r * r;
			}
			if (!a.isBox)
				return SphereBox(a, b);
			if (!b.isBox)
				return SphereBox(b, a);
			return BoxBox(a, b);
		}

		static bool SphereBox(ColliderShape s, ColliderShape box)
		{
			Vector3 d = s.center - box.center;
			float dist2 = 0f;
			for (int i = 0; i < 3; i++)
			{
				float p = Vector3.Dot(d, box.Axis(i));
				float h = box.half[i];
				float outside = p > h ? p - h : (p < -h ? -h - p : 0f);
				dist2 += outside * outside;
			}
			return dist2 < s.radius * s.radius;
		}

		// Separating axis test for two oriented boxes (3 + 3 face axes and 9 edge cross products).
		static bool BoxBox(ColliderShape a, ColliderShape b)
		{
			Vector3 t = b.center - a.center;
			for (int i = 0; i < 15; i++)
			{
				Vector3 axis;
				if (i < 3) axis = a.Axis(i);
				else if (i < 6) axis = b.Axis(i - 3);
				else axis = Vector3.Cross(a.Axis((i - 6) / 3), b.Axis((i - 6) % 3));
				if (axis.sqrMagnitude < 1e-8f)
					continue;
				if (Mathf.Abs(Vector3.Dot(t, axis)) >= a.Radius(axis) + b.Radius(axis))
					return false;
			}
			return true;
		}

		float Radius(Vector3 axis)
		{
			return Mathf.Abs(Vector3.Dot(ax, axis)) * half.x + Mathf.Abs(Vector3.Dot(ay, axis)) * half.y + Mathf.Abs(Vector3.Dot(az, axis)) * half.z;
		}
	}
}
