// Stand-in for UnityEngine.SleepTimeout (Unity 4): constants for Screen.sleepTimeout.
namespace UnityEngine
{
	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
		internal const int SystemSetting = -2;
	}
}
