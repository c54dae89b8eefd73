// Stand-in for UnityEngine.Collider (Unity 4): base of BoxCollider and SphereCollider, tested by Physics.
namespace UnityEngine
{
	public class Collider : Component
	{
		internal bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		// The rigidbody on this object or the nearest parent, as in Unity.
		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody body = t.GetComponent<Rigidbody>();
					if (body != null)
						return body;
				}
				return null;
			}
		}

		// The collider in world space (sized and placed by the transform).
		internal virtual ColliderShape WorldShape()
		{
			return ColliderShape.Sphere(transform.position, 0f);
		}
	}
}
