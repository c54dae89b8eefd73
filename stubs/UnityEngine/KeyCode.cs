// Stand-in for UnityEngine.KeyCode (Unity 4): the key the game reads and a host can press (values as in Unity).
namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Escape = 27
	}
}
