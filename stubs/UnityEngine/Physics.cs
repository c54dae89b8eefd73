// Stand-in for UnityEngine.Physics (Unity 4), without a solver: ray casts against BoxCollider/SphereCollider, and
// Simulate (called by Engine.Step once a frame) moves rigidbodies by their velocity and reports new contacts with
// OnCollisionEnter / OnTriggerEnter, once per contact until the two separate.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		private const int IgnoreRaycastLayer = 1 << 2;
		internal const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

		private static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		// Pairs (lower instance id, higher instance id) of colliders that touched at the last Simulate.
		static HashSet<(int, int)> touching = new HashSet<(int, int)>();

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (RaycastHit hit in Cast(ray, distance, layerMask))
			{
				if (!found || hit.distance < hitInfo.distance)
					hitInfo = hit;
				found = true;
			}
			return found;
		}

		public static RaycastHit[] RaycastAll(Ray ray, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			List<RaycastHit> hits = Cast(ray, distance, layerMask);
			// Stable sort, nearest first.
			RaycastHit[] sorted = hits.ToArray();
			int[] order = new int[sorted.Length];
			for (int i = 0; i < order.Length; i++)
				order[i] = i;
			System.Array.Sort(order, (x, y) => sorted[x].distance != sorted[y].distance ? sorted[x].distance.CompareTo(sorted[y].distance) : x.CompareTo(y));
			RaycastHit[] result = new RaycastHit[order.Length];
			for (int i = 0; i < order.Length; i++)
				result[i] = sorted[order[i]];
			return result;
		}

		static List<RaycastHit> Cast(Ray ray, float distance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in LiveColliders())
			{
				if (((1 << c.gameObject.layer) & layerMask) == 0)
					continue;
				float d;
				Vector3 n;
				if (c.WorldShape().Raycast(ray, out d, out n) && d <= distance)
				{
					RaycastHit hit = new RaycastHit();
					hit.m_Collider = c;
					hit.m_Distance = d;
					hit.m_Point = ray.GetPoint(d);
					hit.m_Normal = n;
					hits.Add(hit);
				}
			}
			return hits;
		}

		// Enabled colliders on active objects, in creation order.
		internal static List<Collider> LiveColliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
			{
				Collider c = o as Collider;
				if (c != null && c.enabled && c.gameObject.activeInHierarchy)
					list.Add(c);
			}
			return list;
		}

		internal static void Simulate(float dt)
		{
			// Move the bodies; remember how far each one went by its velocity so that fast bodies are tested along
			// the way (a body moved by setting its transform is only tested where it stands).
			Dictionary<Rigidbody, Vector3> moved = new Dictionary<Rigidbody, Vector3>();
			foreach (Object o in Object.FindObjectsOfType(typeof(Rigidbody)))
			{
				Rigidbody body = o as Rigidbody;
				if (body == null || !body.gameObject.activeInHierarchy || body.isKinematic)
					continue;
				if (body.useGravity)
					body.velocity += gravity * dt;
				Vector3 step = body.velocity * dt;
				body.transform.position += step;
				moved[body] = step;
			}

			List<Collider> colliders = LiveColliders();
			int count = colliders.Count;
			ColliderShape[] shapes = new ColliderShape[count];
			Rigidbody[] bodies = new Rigidbody[count];
			for (int i = 0; i < count; i++)
			{
				shapes[i] = colliders[i].WorldShape();
				bodies[i] = colliders[i].attachedRigidbody;
			}

			HashSet<(int, int)> now = new HashSet<(int, int)>();
			List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
			for (int i = 0; i < count; i++)
			{
				for (int j = i + 1; j < count; j++)
				{
					if ((bodies[i] == null && bodies[j] == null) || (object)bodies[i] == (object)bodies[j])
						continue;
					Vector3 si = Vector3.zero, sj = Vector3.zero;
					if (bodies[i] != null) moved.TryGetValue(bodies[i], out si);
					if (bodies[j] != null) moved.TryGetValue(bodies[j], out sj);
					if (!Touch(shapes[i], shapes[j], si - sj))
						continue;
					int a = colliders[i].GetInstanceID(), b = colliders[j].GetInstanceID();
					(int, int) key = a < b ? (a, b) : (b, a);
					now.Add(key);
					if (!touching.Contains(key))
						entered.Add((colliders[i], colliders[j]));
				}
			}
			touching = now;

			foreach ((Collider a, Collider b) in entered)
			{
				if (a == null || b == null)
					continue;
				if (a.isTrigger || b.isTrigger)
				{
					Send(a, "OnTriggerEnter", b);
					Send(b, "OnTriggerEnter", a);
				}
				else
				{
					Collision ca = new Collision();
					ca.m_Collider = b;
					Collision cb = new Collision();
					cb.m_Collider = a;
					Send(a, "OnCollisionEnter", ca);
					Send(b, "OnCollisionEnter", cb);
				}
			}
		}

		// Overlap now, or (for a shape that moved by "step" relative to the other this frame) anywhere along the way.
		static bool Touch(ColliderShape a, ColliderShape b, Vector3 step)
		{
			if (ColliderShape.Overlap(a, b))
				return true;
			float length = step.magnitude;
			if (length < 1e-6f)
				return false;
			float stride = Mathf.Max(0.5f * Mathf.Min(a.MinExtent, b.MinExtent), 0.01f);
			int n = Mathf.Min(Mathf.CeilToInt(length / stride), 100);
			for (int k = 1; k < n; k++)
			{
				if (ColliderShape.Overlap(a.Moved(-step * (1f - k / (float)n)), b))
					return true;
			}
			return false;
		}

		// The message goes to the collider's object, and also to its rigidbody's object when that is another one.
		static void Send(Collider c, string message, object arg)
		{
			GameObject go = c.gameObject;
			go.SendMessage(message, arg);
			Rigidbody body = c.attachedRigidbody;
			if (body != null && body.gameObject != go && body.gameObject != null)
				body.gameObject.SendMessage(message, arg);
		}

		internal static void Reset()
		{
			touching.Clear();
		}
	}
}
