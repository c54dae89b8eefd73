// Stand-in for UnityEngine.Time (Unity 4): simulated time with a fixed frame step of 1/30 s (Engine.FrameTime), so runs
// repeat exactly. time and deltaTime are scaled by timeScale; realtimeSinceStartup is not.
namespace UnityEngine
{
	public sealed class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; } = Engine.FrameTime;
		public static float timeScale { get; set; } = 1f;
		public static float realtimeSinceStartup { get; private set; }
		internal static int frameCount { get; private set; }

		internal static void BeginFrame()
		{
			deltaTime = Engine.FrameTime * timeScale;
		}

		internal static void EndFrame()
		{
			time += deltaTime;
			realtimeSinceStartup += Engine.FrameTime;
			frameCount++;
		}

		internal static void Reset()
		{
			time = 0f;
			timeScale = 1f;
			deltaTime = Engine.FrameTime;
			realtimeSinceStartup = 0f;
			frameCount = 0;
		}
	}
}
