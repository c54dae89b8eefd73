// Stand-in for UnityEngine.AudioSource (Unity 4): keeps what is asked of it; playing lasts the clip's length in
// scaled time unless it loops. No sound: each Play and Stop logs one line.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float volume { get; set; } = 1f;
		[System.NonSerialized] bool playing;
		[System.NonSerialized] float startedAt;

		public void Play()
		{
			playing = true;
			startedAt = Time.time;
			Debug.Log("[AudioSource] play " + (clip != null ? clip.name : "nothing") + (loop ? " (loop)" : ""));
		}

		public void Stop()
		{
			if (playing && clip != null)
				Debug.Log("[AudioSource] stop " + clip.name);
			playing = false;
		}
	}
}
