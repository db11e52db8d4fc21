/*
 * Egg-and-dry-ingredients step that needs two additions before completing. CrackEgg swaps the
 * whole egg for two shell halves and the yolk, tweens them for one second and counts the egg a
 * second later. OnDryIngredientsAdded counts the other addition, and reaching zero completes the
 * screen once.
 */
using UnityEngine;

public class GMScreen3Manager : MonoBehaviour {
	bool isFinished;
	public GameObject eggCrack1;
	public GameObject eggCrack2;
	public GameObject eggYork;
	public GameObject fullEgg;
	public AudioSource eggCrackedSound;
	
	int totalStuffsToBeAdded = 2;
	// Use this for initialization
	void Start () {
		GamePlayCommonGUI.instance.ShowInstruction(Localization.Get("CHScreen2-1"));
		eggCrack1.SetActive(false);
		eggCrack2.SetActive(false);
		eggYork.SetActive(false);
	}
	
	internal void CrackEgg()
	{
		fullEgg.SetActive(false);
		
		eggCrack1.SetActive(true);
		eggCrack2.SetActive(true);
		
		eggYork.SetActive(true);
		
		
		if(eggCrackedSound) {
			eggCrackedSound.Play();
		}
		
		// This sets iTween's global default ease for every later tween, not just these;
		// OnScreenDone sets it to easeOutExpo.
		iTween.Defaults.easeType = iTween.EaseType.easeOutCirc;
		iTween.RotateTo(eggCrack1, new Vector3(0, 0, -30), 1.0f);
		iTween.RotateTo(eggCrack2, new Vector3(0, 0, 30), 1.0f);
		
		iTween.MoveTo(eggYork, new Vector3(-0.6f, -1.95f, 0), 1.0f);
		iTween.ScaleFrom(eggYork, Vector3.zero, 1.0f);
		
		Invoke("OnEggAdded", 1.0f);
	}
	
	public void OnEggAdded()
	{
		totalStuffsToBeAdded--;
		eggCrack1.SetActive(false);
		eggCrack2.SetActive(false);
		
		// Only exactly zero completes: from the start value 2, the egg and the dry ingredients
		// each take one.
		if(totalStuffsToBeAdded == 0) {
			OnScreenDone();
		}
	}
	
	public void OnDryIngredientsAdded()
	{
		totalStuffsToBeAdded--;
		
		if(totalStuffsToBeAdded == 0) {
			OnScreenDone();
		}
	}

	internal void OnScreenDone()
	{
		if(isFinished) return;
		iTween.Defaults.easeType = iTween.EaseType.easeOutExpo;
		isFinished = true;
		GamePlayCommonGUI.instance.OnScreenDone(false);
	}
}
