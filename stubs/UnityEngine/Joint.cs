// Stand-in for UnityEngine.Joint (Unity 4): state only, nothing is simulated.
namespace UnityEngine
{
	public class Joint : Component
	{
		public Vector3 connectedAnchor { get; set; }
	}
}
