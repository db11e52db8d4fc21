/*
 * Plays sound clips loaded from Resources by path. One-shot clips go through PlayClipAtPoint, and
 * looping clips go through AudioSource children of a single manager object that is created on
 * first use. Looping sources are cached by path, so repeated Loop calls reuse one source, and
 * StopLoop both stops and destroys it. Playback calls return early unless
 * AudioSettingsNGUI.soundStatus is 1, but stopping is not gated.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioManager : MonoBehaviour 
{
	/// <summary>
	/// Maps a path to its looping source; an entry is added only when its clip loaded and is
	/// removed by DestroyAudioSource.
	/// </summary>
	Dictionary<string, AudioSource> audioMap;
	
	static AudioManager _instance = null;

	/// <summary>
	/// Finds the scene object named AudioManager or creates it, then reuses or adds the component
	/// and caches it in _instance; AddComponent runs Awake at once, so audioMap exists before use.
	/// </summary>
	private static AudioManager GetManager()
	{
		if(_instance == null)
		{
			GameObject managerObject = GameObject.Find("AudioManager");
			if(managerObject == null)
			{
				managerObject = new GameObject("AudioManager");
			}
			
			_instance = managerObject.GetComponent<AudioManager>();
			if(_instance == null)
			{
				_instance = managerObject.AddComponent<AudioManager>();
			}
		}
		
		return _instance;
	}
	
	void Awake()
	{
		audioMap = new Dictionary<string, AudioSource>();
	}
	
	public static void Play(string audioClipPath)
	{
		if(AudioSettingsNGUI.soundStatus != 1) return;

		AudioClip audioClip = null;

		if(string.IsNullOrEmpty (audioClipPath) == false){
			audioClip = Resources.Load<AudioClip>(audioClipPath);
			if(audioClip){
				Play (audioClip);
			}
		}
	}

	public static void Play(AudioClip audioClip)
		{
		if(AudioSettingsNGUI.soundStatus != 1) return;

		AudioSource.PlayClipAtPoint(audioClip, Vector3.zero);
		}
	
	
	public static void Loop(string audioClipPath)
	{
		if(AudioSettingsNGUI.soundStatus != 1) return;

		if(GetManager() == null){
			return;
		}
		
		AudioSource source = null;
		
		if(GetManager().audioMap.ContainsKey(audioClipPath) == false)
		{
			source = GetManager().CreateAudioSource(audioClipPath);
		}
		else
		{
			source = GetManager().audioMap[audioClipPath];
		}
		
		if(source != null && !source.isPlaying)
		{
			source.Play();
		}
	}
	
	public static void StopLoop(string audioClipPath)
	{
		if(GetManager() == null){
			return;
		}

		if(GetManager().audioMap.ContainsKey(audioClipPath) == false)
		{
			return;
		}
		
		AudioSource source = GetManager().audioMap[audioClipPath];
		if(source != null)
		{
			source.Stop ();
		}
		
		GetManager ().DestroyAudioSource(audioClipPath);
	}
	
	AudioSource CreateAudioSource(string audioClipPath)
	{
		AudioClip audioClip = null;
		
		if(string.IsNullOrEmpty (audioClipPath) == false){
			audioClip = Resources.Load<AudioClip>(audioClipPath);
		}
		
		// A missing clip returns null without adding a map entry, so a later Loop tries to load it
		// again.
		if(!audioClip)
		{
			return null;
		}
		
		
		GameObject gameObj = new GameObject(audioClipPath);
		
		AudioSource resAudioSource = gameObj.AddComponent<AudioSource>();
		resAudioSource.transform.parent = transform;
		
		resAudioSource.clip = audioClip;
		resAudioSource.loop = true;
		
		
		audioMap.Add(audioClipPath, resAudioSource);
		return resAudioSource;
	}
	
	void DestroyAudioSource(string audioClipPath)
	{
		AudioSource src = audioMap[audioClipPath];
		if(src != null)
		{
			audioMap.Remove(audioClipPath);
			Destroy(src.gameObject);
		}
	}
}
