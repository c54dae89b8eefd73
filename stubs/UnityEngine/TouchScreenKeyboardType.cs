// Stand-in for UnityEngine.TouchScreenKeyboardType (Unity 4).
namespace UnityEngine
{
	public enum TouchScreenKeyboardType
	{
		Default = 0,
		ASCIICapable = 1
	}
}
