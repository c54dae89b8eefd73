// Stand-in for UnityEngine.BoxCollider (Unity 4): a box of size around center (local space), scaled by lossyScale
// and turned by the transform's rotation.
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		internal override ColliderShape WorldShape()
		{
			Vector3 s = transform.lossyScale;
			Vector3 half = new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), Mathf.Abs(size.z * s.z)) * 0.5f;
			return ColliderShape.Box(transform.TransformPoint(center), half, transform.rotation);
		}
	}
}
