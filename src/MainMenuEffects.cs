/*
 * Plays the main menu intro with tweens. The boy and bird grow and drift, and the title drops in.
 * After 30% of animationDuration the bird's tween stops and random movement takes over. Meanwhile
 * the two buttons, which start below their places, spring back up and the play button spins.
 */
using UnityEngine;
using System.Collections;

public class MainMenuEffects : MonoBehaviour
{
	public GameObject playButton;
	public GameObject storeButton;
	public GameObject boy;
	public GameObject bird;
	public GameObject title;
	public AudioSource whopSound;
	Vector3 playButtonInitialPos;
	Vector3 storeButtonInitialPos;
	public SmoothRandomPosition birdRandomPosScript;
	public SmoothRandomPosition boyRandomPosScript;

	public float gap = 0.5f;
	public float delay = 1f;
	public float animationDuration = 15f;
	void Start()
	{
		
		playButtonInitialPos = playButton.transform.position;
		playButton.transform.position -= new Vector3 (0, 3f, 0);
		storeButtonInitialPos = storeButton.transform.position;
		storeButton.transform.position -= new Vector3 (0, 2f, 0);
		
		// The ease type is a global default that is read when each tween is created, so it is set
		// before each group of calls.
		iTween.Defaults.easeType = iTween.EaseType.easeOutExpo;
		iTween.ScaleTo (boy, boy.transform.localScale * 2.5f, animationDuration);
		iTween.ScaleTo (bird, bird.transform.localScale * 3.5f, animationDuration);
		iTween.MoveBy (bird, new Vector3(2.7f, 1f, 0), animationDuration);
		iTween.MoveBy (boy, new Vector3(0.5f, 0f, 0), animationDuration);
		iTween.MoveFrom (title, new Vector3(0, 5f, 0), animationDuration * 0.4f);
		Invoke ("ActivateRandomMovementScript", animationDuration * 0.3f);
		StartCoroutine (PlayButtonAnimation ());
	}
	
	void ActivateRandomMovementScript()
	{
		iTween.Stop (bird);
		birdRandomPosScript.enabled = true;
	}
	
	IEnumerator PlayButtonAnimation()
	{
		yield return new WaitForSeconds(0.5f);
		iTween.Defaults.easeType = iTween.EaseType.spring;
		iTween.MoveTo (playButton, playButtonInitialPos, 1f);
		iTween.MoveTo (storeButton, storeButtonInitialPos, 1f);
		iTween.Defaults.easeType = iTween.EaseType.easeOutExpo;
		// 1440 degrees is four full turns within one second; the sound then plays twice, 0.2 s
		// apart.
		iTween.RotateAdd (playButton, new Vector3(0f, 0f, 1440f), 1f);
		yield return new WaitForSeconds(0.2f);
		whopSound.Play ();
		yield return new WaitForSeconds(0.2f);
		whopSound.Play ();
	}
}
