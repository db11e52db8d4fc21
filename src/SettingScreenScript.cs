/*
 * Handles the settings screen: it exposes itself as a static instance, hides the restore button at
 * start, slides itself to the origin on request, and handles the back and restore-purchases
 * buttons.
 */
using UnityEngine;
using Unibill;

public class SettingScreenScript : MonoBehaviour {
	public static SettingScreenScript instance;
	public GameObject[] restoreStuffs;
	public GameObject restoreButton;
	
	void Awake(){
		instance = this;
	}

	
	// Use this for initialization
	void Start () {
		restoreButton.SetActive(false);
	}
	
	
	internal void BringItForward (){
		// Moves this object to the world origin over one second using iTween's current default
		// easing.
		iTween.MoveTo(this.gameObject,new Vector3(0f,0f,0f),1f);
	}
	
	public void BackButtonClicked(){
		AudioManager.Play("buttons");
		MainMenuCameraMovement.instance.MoveCameraTo("Main Screen",0f);
	}
	
	public void RestoreAllPurchasesClicked(){
		AudioManager.Play("buttons");
		Unibiller.restoreTransactions();
	}

	public void ResetGame(){
		AudioManager.Play("buttons");
	}
}
