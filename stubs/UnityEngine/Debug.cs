// Stand-in for UnityEngine.Debug (Unity 4): every log call prints one line to standard output.
namespace UnityEngine
{
	public sealed class Debug
	{
		public static void Log(object message)
		{
			Write("", message);
		}

		public static void LogWarning(object message)
		{
			Write("WARNING: ", message);
		}

		public static void LogError(object message)
		{
			Write("ERROR: ", message);
		}

		// Drawing is not simulated.
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
		{
		}

		static void Write(string prefix, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			System.Console.WriteLine(prefix + text.Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' '));
		}
	}
}
