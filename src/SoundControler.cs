/*
 * Plays named sound effects and music through one AudioSource per clip, all on a single GameObject
 * created on first access and kept across scene loads. Init loads every clip under the Resources
 * Audio folder and keys its source by clip name. stopAllCoroutines is a shared stop signal:
 * StopAllSounds raises it, the two sequencing methods clear it when they start, and their
 * coroutines poll it to end early.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Singleton class
/// </summary>
public class SoundControler : MonoBehaviour
{
	private static SoundControler _instance;
	private Dictionary <string, AudioSource> clips= new Dictionary<string, AudioSource>();
	public bool stopAllCoroutines;
	private SoundControler()
	{
		
	}
	
	public static SoundControler Instance
	{
		get
		{
			if(_instance == null)
			{
				// Accessing Instance before Init gives an object with no clips, so PlaySound then
				// does nothing.
				_instance = new GameObject().AddComponent<SoundControler>();
				_instance.name = "SoundControler";
				_instance.DontDestroy();
			}
			return _instance;
		}
	}
	
	
	void DontDestroy(Transform t = null)
	 {
		 if (t != null)
	 	DontDestroyOnLoad(t.gameObject);
		 else
		 {
		    DontDestroyOnLoad(transform.gameObject);
		 }
	 }
	
	
	public int GetClipsCount()
	{
		return clips.Count;
	}
	
	public void Init(MainLoader l)
	{
		LoadAudioOnce();
		Debug.Log("[AudioController{singleton, persistent, not 'overwrite' safe}] Initialised");
	}
	
	
	void LoadAudioOnce()
	{
		
			AudioClip[] audioClips = Resources.LoadAll<AudioClip>("Audio");
			for (int i = 0; i<audioClips.Length; i++)
			{
				
				// Calling Init again adds another AudioSource per clip and points the name at the
				// newest one; clips that share a name keep only the last.
				AudioSource source = this.gameObject.AddComponent<AudioSource>();
				source.playOnAwake = false;
				source.clip = audioClips[i];
				clips[audioClips[i].name] = source;
			}
		
	}
	
	
	public void PlaySound(string soundName, bool withLoop = false)
	{
		if (clips.ContainsKey(soundName))
		{
			// PlaySound only ever sets loop, never clears it, so a source once played with
			// withLoop keeps looping on later plain calls until StopSound or StopAllSounds.
			if (withLoop)
				clips[soundName].loop = true;
			clips[soundName].Play();
		}
	}
	
	public void StopSound(string soundName)
	{
		if (clips.ContainsKey(soundName))
		{
			Debug.Log("stopping "+soundName);
			clips[soundName].loop = false;
			clips[soundName].Stop();
			
		}
		else
		{
			Debug.LogError("No sound found: "+soundName);
		}
	}
	
	public void StopAllSounds()
	{
		stopAllCoroutines = true;
		foreach(AudioSource s in clips.Values)
		{
			s.loop = false;
			s.Stop();
		}
	}
	
	public void PlayTwoWithOverlay(string soundName1, string soundName2)
	{
		stopAllCoroutines = false;
		if (clips.ContainsKey(soundName1) && clips.ContainsKey(soundName2))
		{
		    StartCoroutine(DoOverlay(soundName1, soundName2));
		}
	}
	
	IEnumerator DoOverlay(string soundName1, string soundName2)
	{
		
		this.PlaySound(soundName1);
		// Waits out the first clip in real time, so Time.timeScale does not stretch the wait, then
		// loops the second clip unless StopAllSounds ran in the meantime.
		float timeOut = Time.realtimeSinceStartup +clips [soundName1].clip.length;
		bool br =false; 
		while ( Time.realtimeSinceStartup<timeOut)
		{
			
			if (stopAllCoroutines == true)
			{
				br = true;
				break;
			}
			yield return null;
		}
		if (!stopAllCoroutines && br == false)
		{
			clips[soundName2].loop = true;
			PlaySound(soundName2);
		}
	}
	
	/// <summary>
	/// Must be run through StartCoroutine. It alternates the clips, A then B then A, swapping the
	/// names after each, until stopAllCoroutines is raised. The flag is checked only between clips,
	/// so the current clip plays to its end. Names are not checked, so an unknown name throws.
	/// </summary>
	public IEnumerator PlayTwoSoundsLooped(string soundName1, string soundName2, float volume1 = 1.0f, float volume2 = 1.0f)
	{
		bool br = false;
		clips[soundName1].loop = false;
		clips[soundName2].loop = false;
		
		clips[soundName1].volume = volume1;
		clips[soundName2].volume = volume2;
		
		stopAllCoroutines = false;
		Debug.LogWarning("start to playing sounds looped");
		while (!br)
		{
			if (stopAllCoroutines == true)
			{
				br = true;
				break;
			}
			Debug.LogWarning("playing sounds looped");
			yield return StartCoroutine(PlayTwoSounds(soundName1, soundName2));
			string s = soundName2;
			soundName2 = soundName1;
			soundName1 = s;
			yield return null;
		}
	}
	
	IEnumerator PlayTwoSounds(string soundName1, string soundName2)
	{
		PlaySound(soundName1);
		// WaitForSeconds uses scaled time, unlike the real-time wait in DoOverlay.
		yield return new WaitForSeconds( clips[soundName1].clip.length );
		Debug.LogWarning("playing second music("+soundName2+")");
		yield return null;
	}
}
