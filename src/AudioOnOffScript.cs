/*
 * Persists an on/off audio choice under the PlayerPrefs key "Audio Status" and applies it through
 * the theme music mute, the global listener volume and the on/off sprites.
 */
using UnityEngine;

public class AudioOnOffScript : MonoBehaviour {

	public GameObject audioOnSprite;
	public GameObject audioOffSprite;
	public AudioSource themeMusic;

	public static int audioStatus = 1;

	void Awake()
	{
		// Starts silent, so nothing is heard before Start reads the saved choice.
		themeMusic.mute = true;
		AudioListener.volume = 0f;
	}

	// Use this for initialization
	void Start () {
		audioStatus = PlayerPrefs.GetInt ("Audio Status", audioStatus);
		SetAudio ();
	}

	private void SetAudio()
	{
		// Values other than 0 or 1 change nothing and leave the muted Awake state.
		if(audioStatus == 1)
		{
			if(audioOnSprite)
			{
				audioOnSprite.SetActive(true);
			}
			if(audioOffSprite)
			{
				audioOffSprite.SetActive(false);
			}
            themeMusic.mute = false;
			AudioListener.volume = 1;
		}
		else if(audioStatus == 0)
		{
			if(audioOnSprite)
			{
				audioOnSprite.SetActive(false);
			}
			if(audioOffSprite)
			{
				audioOffSprite.SetActive(true);
			}
            themeMusic.mute = true;
			AudioListener.volume = 0;
		}
	}

	public void OnAudioButtonClicked()
	{
		if (audioStatus == 1) 
		{
			audioStatus = 0;
		}
		else {
			audioStatus = 1;
		}

		SetAudio ();
		PlayerPrefs.SetInt ("Audio Status", audioStatus);
	}
}
