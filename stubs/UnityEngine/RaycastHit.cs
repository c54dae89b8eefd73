// Stand-in for UnityEngine.RaycastHit (Unity 4): filled in by Physics.Raycast/RaycastAll.
namespace UnityEngine
{
	public struct RaycastHit
	{
		internal Collider m_Collider;
		internal Vector3 m_Point;
		internal Vector3 m_Normal;
		internal float m_Distance;

		public Collider collider { get { return m_Collider; } }
		public Vector3 point { get { return m_Point; } set { m_Point = value; } }
		internal float distance { get { return m_Distance; } set { m_Distance = value; } }
		/// <summary>
		/// This stub always gives the collider's transform; Unity gives the attached Rigidbody's
		/// transform when there is one.
		/// </summary>
		public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
	}
}
