// Stand-in for UnityEngine.Animation (Unity 4): remembers which clip plays and logs each play and stop; nothing moves.
namespace UnityEngine
{
	public sealed class Animation : Behaviour
	{
		[System.NonSerialized] string playing;

		public bool isPlaying
		{
			get { return playing != null; }
		}

		public bool Play(string animation)
		{
			playing = animation;
			Debug.Log("[Animation] play " + animation);
			return true;
		}

		public void Stop()
		{
			if (playing != null)
				Debug.Log("[Animation] stop " + playing);
			playing = null;
		}
	}
}
