// Stand-in for UnityEngine.Collision (Unity 4): what OnCollisionEnter receives; it describes the OTHER object.
namespace UnityEngine
{
	public class Collision
	{
		internal Collider m_Collider;

		public Collider collider { get { return m_Collider; } }
	}
}
