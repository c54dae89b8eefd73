// Stand-in for UnityEngine.Application (Unity 4): level loading through the scene builders the host registered with
// Engine.RegisterScene (a load asked for during a frame happens at the end of that frame), Quit, OpenURL and
// internetReachability (Engine.Offline). Nothing goes out on the network.
namespace UnityEngine
{
	public sealed class Application
	{
		// The last level loaded non-additively.
		public static int loadedLevel { get; internal set; }

		public static NetworkReachability internetReachability
		{
			get { return Engine.Offline ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; }
		}

		// Ends every object not kept by DontDestroyOnLoad, then builds the level.
		public static void LoadLevel(int index)
		{
			Engine.QueueLoad(index, false);
		}

		public static void LoadLevelAdditive(int index)
		{
			Engine.QueueLoad(index, true);
		}

		public static AsyncOperation LoadLevelAdditiveAsync(int index)
		{
			return Engine.QueueLoad(index, true);
		}

		// Saves the prefs and asks the host to exit (Engine.QuitRequested).
		public static void Quit()
		{
			PlayerPrefs.Save();
			Engine.QuitRequested = true;
		}

		public static void OpenURL(string url)
		{
			Debug.Log("[Application] OpenURL " + url);
		}
	}
}
