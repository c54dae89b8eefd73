// Stand-in for UnityEngine.Rigidbody (Unity 4), without a solver: Physics.Simulate moves a non-kinematic body by its
// velocity (plus gravity when useGravity) each frame; a kinematic body moves only when its transform is set.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public float mass { get; set; } = 1f;

		public void WakeUp()
		{
		}
	}
}
