// Stand-in for UnityEngine.ScreenOrientation (Unity 4).
namespace UnityEngine
{
	public enum ScreenOrientation
	{
		LandscapeLeft = 3,
		AutoRotation = 5
	}
}
