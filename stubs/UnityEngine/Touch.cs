// Stand-in for UnityEngine.Touch (Unity 4): the one touch that Input emulates from the host's pointer.
namespace UnityEngine
{
	public struct Touch
	{
		internal Vector2 m_Position;
		internal Vector2 m_PositionDelta;
		internal TouchPhase m_Phase;

		public Vector2 position { get { return m_Position; } }
		public TouchPhase phase { get { return m_Phase; } }
	}
}
