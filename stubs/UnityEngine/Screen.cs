// Stand-in for UnityEngine.Screen (Unity 4): a fixed 1280x720 landscape screen.
namespace UnityEngine
{
	public sealed class Screen
	{
		public static int width
		{
			get { return 1280; }
		}

		public static int height
		{
			get { return 720; }
		}

		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

		// Orientation settings are kept only; the screen stays 1280x720.
		public static bool autorotateToPortrait { get; set; } = true;
		public static bool autorotateToPortraitUpsideDown { get; set; } = true;
		public static bool autorotateToLandscapeLeft { get; set; } = true;
		public static bool autorotateToLandscapeRight { get; set; } = true;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
	}
}
