/*
 * Shows a celebratory pop-up that starts hidden at zero scale. Each show enables one random child
 * from elations, restarts the confetti, plays the optional sound and scales the root up over one
 * second. HideElation stops the tween and snaps the scale back to zero.
 */
using UnityEngine;

public class ElationManager : MonoBehaviour {
	public static ElationManager instance;
	public GameObject[] elations;
	public AudioSource elationSound;
	Vector3 initialSize;
	public ParticleSystem elationParticles;
	// Use this for initialization

	private void Awake()
	{
		instance = this;
	}
	void Start () {
		elationParticles = GameObject.Find("ElationsConfetti").GetComponent<ParticleSystem>();
		initialSize = Vector3.one;
		transform.localScale = Vector3.zero;
		elationParticles.enableEmission = false;
		HideAllTexts();
	}
	
	private void HideAllTexts ()
	{
		for( int i = 0; i < elations.Length; i++)
		{
			elations[i].SetActive(false);
		}
	}

	internal void ShowElation()
	{
		HideAllTexts();
		ShowElationParticles();
		if(elationSound)
			elationSound.Play();
		// The int overload of Random.Range excludes the upper bound, so with 3 entries it picks 0,
		// 1 or 2.
		int randomElation = Random.Range(0, elations.Length);
		elations[randomElation].SetActive(true);
		iTween.ScaleTo(gameObject, initialSize, 1.0f);
	}

	internal void ShowElationParticles()
	{
		elationParticles.enableEmission = true;
		elationParticles.Stop();
		elationParticles.Play();
	}

	internal void HideElation()
	{		
		iTween.Stop(gameObject);
		transform.localScale = Vector3.zero;
	}
}
