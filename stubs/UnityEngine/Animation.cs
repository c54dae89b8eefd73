// Stand-in for UnityEngine.Animation (Unity 4): remembers which clip plays; nothing moves.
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
			return true;
		}

		public void Stop()
		{
			playing = null;
		}
	}
}
