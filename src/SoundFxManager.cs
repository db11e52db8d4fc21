/*
 * Holds sound sources assigned in the inspector and exposes the most recently awakened instance
 * through the static field.
 */
using UnityEngine;

public class SoundFxManager : MonoBehaviour {

	public static SoundFxManager instance; 
	public AudioSource buttonTapSound;
	public AudioSource screenTappedSound;
	public AudioSource ingredientPickedSound;
	public AudioSource gameOverSound;
	public AudioSource gameMusic;
	public AudioSource pointScored;
	public AudioSource eatingSound;
	public AudioSource cameraSound;

	void Awake()
	{
		instance = this;
	}
}
