// Stand-in for UnityEngine.SphereCollider (Unity 4): a sphere of radius around center (local space); the radius is
// scaled by the largest axis of lossyScale.
namespace UnityEngine
{
	public class SphereCollider : Collider
	{
		private Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;

		internal override ColliderShape WorldShape()
		{
			Vector3 s = transform.lossyScale;
			float scale = Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
			return ColliderShape.Sphere(transform.TransformPoint(center), Mathf.Abs(radius) * scale);
		}
	}
}
