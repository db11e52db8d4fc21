/*
 * Runs a step that needs two additions, an egg and dry ingredients, before it ends. CrackEgg swaps
 * the whole egg for shell halves and yolk and animates them with iTween. A second later OnEggAdded
 * counts the egg down, and OnDryIngredientsAdded counts the other addition; reaching zero calls
 * OnScreenDone once.
 */
using UnityEngine;

public class CMScreen1Manager : MonoBehaviour {

	public GameObject eggCrack1, eggCrack2, eggYork, fullEgg;
	public AudioSource eggCrackedSound;

	bool isFinished;
	/// <summary>
	/// Counts down 2 → 1 → 0; only the call that lands on exactly 0 ends the screen.
	/// </summary>
	int totalStuffsToBeAdded = 2;

	// Use this for initialization
	void Start () {
		GamePlayCommonGUI.instance.ShowInstruction(Localization.Get("CHScreen2-1"));
		eggCrack1.SetActive(false);
		eggCrack2.SetActive(false);
		eggYork.SetActive(false);
	}
	
	internal void CrackEgg (){
		fullEgg.SetActive(false);
		eggCrack1.SetActive(true);
		eggCrack2.SetActive(true);
		eggYork.SetActive(true);
		if(eggCrackedSound){
			eggCrackedSound.Play();
		}
		
		// Sets the global iTween default, so later tweens anywhere use it until OnScreenDone sets
		// easeOutExpo.
		iTween.Defaults.easeType = iTween.EaseType.easeOutCirc;
		iTween.RotateTo(eggCrack1,new Vector3(0,0,-30),1f);
		iTween.RotateTo(eggCrack2,new Vector3(0,0,30),1f);
		iTween.MoveTo(eggYork,new Vector3(0f,-2f,0f),1f);
		iTween.ScaleFrom(eggYork,Vector3.zero,1f);
		Invoke("OnEggAdded",1f);
	}
	
	public void OnEggAdded(){
		totalStuffsToBeAdded--;
		eggCrack1.SetActive(false);
		eggCrack2.SetActive(false);
		if(totalStuffsToBeAdded == 0){
			OnScreenDone();
		}
	}
	
	public void OnDryIngredientsAdded(){
		totalStuffsToBeAdded--;
		if(totalStuffsToBeAdded == 0){
			OnScreenDone();
		}
	}


	void Update () {
		if(Input.GetButtonDown("Fire1")){
			Time.timeScale =1f;
		}
	}
	
	internal void OnScreenDone () {
		if(isFinished)	return;
		iTween.Defaults.easeType = iTween.EaseType.easeOutExpo;
		isFinished = true;
		GamePlayCommonGUI.instance.OnScreenDone(false);
	}
}
