/*
 * Loads the saved sound and music on/off flags, mutes every AudioSource tagged Music, then applies
 * both flags to the scene and to the NGUI toggles and labels. The sound flag drives all
 * AudioSources that have a clip and all UIPlaySound components through the static
 * SetSoundSettings. The music flag then sets the mute of the Music sources only, so it must be
 * applied after sound. Each click handler flips one flag, reapplies both, refreshes the toggles
 * and writes the flag to PlayerPrefs. Both flags are shared statics where 0 means off and any
 * other value means on.
 */
using UnityEngine;

public class AudioSettingsNGUI : MonoBehaviour
{
	public static AudioSettingsNGUI instance;
	
	/// <summary>
	/// Static so other scripts can read the flags without an instance; the default of 1 is what
	/// Start keeps when no value is saved yet.
	/// </summary>
	public static int soundStatus = 1;
	public static int musicStatus = 1;
	
	public UIToggle soundButton;	
	public UILabel soundText;
	
	public UIToggle musicButton;	
	public UILabel musicText;
	
	AudioSource[] musics;
	
	void Awake()
	{
		instance = this;
	}
	
	// Use this for initialization
	void Start ()
	{      
		soundStatus = PlayerPrefs.GetInt("Sound Status", soundStatus);
		musicStatus = PlayerPrefs.GetInt("Music Status", musicStatus);
		
		GameObject[] gameObjs = GameObject.FindGameObjectsWithTag("Music");
		musics = new AudioSource[gameObjs.Length];
		
		for(int i = 0; i < gameObjs.Length; i++)
		{
			musics[i] = gameObjs[i].GetComponent<AudioSource>();
			musics[i].mute = true;
		}	
		
		SetInitialSoundSettings();
		
		// Toggle values are set by a later call, 0.01 seconds on, rather than inside Start.
		Invoke("SetButtonStates", 0.01f);
	}
	
	void SetButtonTexts()
	{
		if(soundText != null)
		{
			if(soundStatus == 0)
				soundText.text = "Sound Off";
			else
				soundText.text = "Sound On";
		}
		
		if(musicText != null)
		{
			if(musicStatus == 0)
				musicText.text = "Music Off";
			else
				musicText.text = "Music On";
		}
	}
	
	void SetButtonStates()
	{
		SetButtonTexts();
		
		if(soundButton != null)
		{
			if(soundStatus == 0)
				soundButton.value = false;
			else
				soundButton.value = true;
		}
		
		if(musicButton != null)
		{
			if(musicStatus == 0)
				musicButton.value = false;
			else
				musicButton.value = true;
		}
	}
	
	void SetInitialSoundSettings()
	{
		// Must run first: with sound on it unmutes every source that has a clip, Music ones
		// included, and the loop below then re-mutes Music if music is off.
		SetSoundSettings();
		
		for(int i = 0; i < musics.Length; i++)
		{
			if(musicStatus == 0)
				musics[i].mute = true;
			else
				musics[i].mute = false;
		}
	}
	
	public void MusicONOFFButtonClicked()
	{
		AudioManager.Play ("buttons");
		
		if(musicStatus == 1)
			musicStatus = 0;
		else
			musicStatus = 1;
		
		for(int i = 0; i < musics.Length; i++)
		{
			if(musicStatus == 0)
				musics[i].mute = true;
			else
				musics[i].mute = false;
		}
		
		SetButtonStates();
		
		PlayerPrefs.SetInt("Music Status", musicStatus);
	}
	
	public void SoundONOFFButtonClicked()
	{
		if(soundStatus == 1)
			soundStatus = 0;
		else
		{
			soundStatus = 1;
			AudioManager.Play("buttons");
		}
		
		// Runs the music loop again afterwards so Music sources follow their own flag instead of
		// the sound flag just applied.
		SetSoundSettings();
		
		for(int i = 0; i < musics.Length; i++)
		{
			if(musicStatus == 0)
				musics[i].mute = true;
			else
				musics[i].mute = false;
		}
		
		PlayerPrefs.SetInt("Sound Status", soundStatus);
		
		SetButtonStates();
	}
	
	void SoundButtonClicked()
	{
		SoundONOFFButtonClicked();
		
		MusicONOFFButtonClicked();
	}
	
	public static void SetSoundSettings()
	{
		AudioSource[] resetSource = (AudioSource[])FindObjectsOfType(typeof(AudioSource));
		
        for (int i = 0; i < resetSource.Length; i++)
        {
            // Sources without a clip keep whatever mute state they already had.
            if (!resetSource[i].clip) continue;

            if (soundStatus == 0)
				resetSource[i].mute = true;
			else
				resetSource[i].mute = false;
        }
		
		UIPlaySound[] soundsArr = (UIPlaySound[])FindObjectsOfType(typeof(UIPlaySound));
		
		for(int i = 0; i < soundsArr.Length; i++)
		{
			if(soundStatus == 0)
				soundsArr[i].enabled = false;
			else
				soundsArr[i].enabled = true;
		}
	}
}
