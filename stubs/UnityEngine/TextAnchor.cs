// Stand-in for UnityEngine.TextAnchor (Unity 4).
namespace UnityEngine
{
	public enum TextAnchor
	{
		LowerLeft = 6,
		LowerRight = 8
	}
}
