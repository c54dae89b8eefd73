// Stand-in for UnityEngine.LayerMask (Unity 4): a bit mask of layers, set from the inspector as an int.
namespace UnityEngine
{
	public struct LayerMask
	{
		int m_Mask;

		public int value { get { return m_Mask; } set { m_Mask = value; } }

		public static implicit operator LayerMask(int intVal) { LayerMask m = new LayerMask(); m.m_Mask = intVal; return m; }
	}
}
