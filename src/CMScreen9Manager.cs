/*
 * Counts sugar shakes, which start either from tilting the device or from a button. Each shake
 * plays sound, particles and an animation and fades the connoli tint. After the third shake ends,
 * the screen is reported done once to GamePlayCommonGUI. shakeTime is shared by LateUpdate and
 * ShakeSugar to space tilt-triggered shakes apart.
 */
using UnityEngine;
using System.Collections;

public class CMScreen9Manager : MonoBehaviour {
	
	public GameObject connoli;
	public AudioSource shakeSFX;
	public GameObject sugarCup;
	public ParticleSystem sugarParticles;
	public GameObject shakeButton;

	public Animation shakeAnimation;

	private float shakeTime;
	private int count;
	private float alpha;
	private Color conolliColor;

	private bool isFinished = false;

	// Use this for initialization
	void Start () {
		shakeTime = Time.time;
		sugarParticles.enableEmission = false;
		GamePlayCommonGUI.instance.shakeDeviceHelp.SetActive(true);
		shakeButton.SetActive (false);
	}

	void LateUpdate () {
		// There is a 1.5 s cooldown after the start and after each shake begins and ends, so a tilt held
		// over several frames counts once. Tilt only counts when an acceleration axis reaches 1 g.
		if(Time.time - shakeTime > 1.5f){
			if(Mathf.Abs(Input.acceleration.x) >= 1 || Mathf.Abs(Input.acceleration.y) >= 1){
				shakeTime = Time.time;
				StartCoroutine(ShakeSugar());
			}
		}
	}

	/// <summary>
	/// The button path starts a shake without checking the tilt cooldown.
	/// </summary>
	internal void OnButtonPressed(){
		AudioManager.Play ("buttons");
		StartCoroutine (ShakeSugar ());
	}
	
	IEnumerator ShakeSugar () {
		if(GamePlayCommonGUI.instance.shakeDeviceHelp.activeSelf){
			GamePlayCommonGUI.instance.shakeDeviceHelp.SetActive(false);
		}
		if(shakeSFX && !shakeSFX.isPlaying){
			shakeSFX.Play();
		}
		sugarParticles.enableEmission = true;
		
		if(!shakeAnimation.isPlaying){
			shakeAnimation.Play();
		}
		
		count++;
		
		// The tint is read again at each shake, so fades stack: each shake lowers alpha from
		// wherever the previous one left it.
		conolliColor = connoli.GetComponent<Renderer>().material.GetColor("_TintColor");
		
		while(true){
			// At 60 fps each step adds about 0.05, so roughly six steps spaced 0.03 s apart pass
			// 0.3. Each shake therefore removes about 0.3 of tint alpha, slightly more if the last
			// step overshoots.
			alpha += Time.deltaTime * 3;
			connoli.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(conolliColor.r, conolliColor.g, conolliColor.b, conolliColor.a - alpha));
			if(alpha >= 0.3f){
				break;
			}
			yield return new WaitForSeconds(0.03f);
		}
		
		yield return new WaitForSeconds(2f);
		
		shakeAnimation.Stop();
		alpha = 0;
		
		if(shakeSFX && shakeSFX.isPlaying){
			shakeSFX.Stop();
		}
		sugarParticles.enableEmission = false;
		shakeTime = Time.time;
		
		// The count is checked only after the 2 s hold, so the screen finishes when the third
		// shake ends, not when it starts.
		if(count >= 3){
			OnScreenDone();
		}
	}
	
	void OnScreenDone () {
		if (isFinished) {
			return;		
		}
		isFinished = true;
		GamePlayCommonGUI.instance.OnScreenDone(false);
	}
}
