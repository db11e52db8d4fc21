/*
 * Runs the stick-picking screen. The selection list picks a stick texture, or the mystery button
 * picks a random one. The four sticks then pop in one by one with that texture and are reset for
 * dipping. Each reported coating lowers a counter, and the screen ends when it reaches zero.
 */
using UnityEngine;
using System.Collections;

public class MSScreen6Manager : MonoBehaviour {
	public Renderer[] sticks;
	public GameObject mozarellaStickPrefab;
	public Texture2D topTabGFX;
	
	Texture2D selectedStickTexture;
	int noOfSticks = 4;
	
	void Start () {
		// Gives a default texture before any pick is made.
		MozzarellaMakerManagerScript.instance.currentMozzarellaStickTexture = Resources.Load("MozzarellaSticks/MozzarellaStick_1") as Texture2D;
		
		for (int i = 0; i < sticks.Length; i++) {
			sticks[i].gameObject.SetActive(false);
		}
	
		
		MozzarellaStickItem.noOfItemsGenerated = 0;
		SelectionScreenScript.instance.PopulateScrollListWithItem(mozarellaStickPrefab, 3, 3, false, true, string.Empty, topTabGFX, false, SelectionScreenType.Standard);
		SelectionScreenScript.instance.scriptToInvokeWhenItemClicked = this;
		SelectionScreenScript.instance.methodToCallOnItemClicked = "OnSelectionChanged";
		Invoke ("SetMysteryButton", 0.2f);
	}
	
	void SetMysteryButton () {
		//Activate the mystery 
		GamePlayCommonGUI.instance.mysteryButton.SetActive(true);
		GamePlayCommonGUI.instance.scriptToCallOnMysteryButtonClicked = this;
		// The elastic default applies to the sticks' ScaleFrom tweens, which name no ease.
		iTween.Defaults.easeType = iTween.EaseType.elastic;
	}
	
	public void OnSelectionChanged () {
		SelectionScreenScript.instance.StopPulsatingTopTab();
		// Without a mystery pick, the screen uses whatever texture the shared manager holds when
		// the click arrives.
		selectedStickTexture = MozzarellaMakerManagerScript.instance.currentMozzarellaStickTexture;
		#region MYstery functionality
		if (GamePlayCommonGUI.instance.isMysteryClicked) {
			// When MysteryItemClicked returns false, nothing else happens and no sticks are shown.
			if (!GamePlayCommonGUI.instance.MysteryItemClicked(Variables.mysteryFlavorAmount)) {
				return;
			}
			
			//Get the mystery texture index
			int index = MakerUtility.GetRandomNumberExcept(MozzarellaMakerManagerScript.instance.currentlySelectedStickTextIndex, 4, MozzarellaStickItem.noOfItemsGenerated + 1);
			selectedStickTexture = Resources.Load("MozzarellaSticks/MozzarellaStick_" + index) as Texture2D;
			
			MozzarellaMakerManagerScript.instance.currentMozzarellaStickTexture = selectedStickTexture;
			MozzarellaMakerManagerScript.instance.currentlySelectedStickTextIndex = index;
		}
		#endregion
		
		StartCoroutine(showEffect());
	}
	
	IEnumerator showEffect () {
		yield return new WaitForSeconds(0.5f);
		
		for (int i = 0; i < sticks.Length; i++) {
			sticks[i].gameObject.SetActive(true);
			sticks[i].material.mainTexture = selectedStickTexture;
			iTween.ScaleFrom(sticks[i].gameObject, Vector3.zero, 1);
			AudioManager.Play("swipe2");
			// The sticks appear 0.2 seconds apart.
			yield return new WaitForSeconds(0.2f);
		}
		
		yield return new WaitForSeconds(0.5f);
		
		for (int i = 0; i < sticks.Length; i++) {
			sticks[i].GetComponent<StickDipScript>().Reset();
		}
		// The counter goes back to 4, so a new pick restarts the count.
		noOfSticks = 4;
		
		GamePlayCommonGUI.instance.isMysteryClicked = false;
	}
	
	internal void UpdateStickCoatingCount () {
		noOfSticks--;
		
		if (noOfSticks <= 0) {
			GamePlayCommonGUI.instance.OnScreenDone(true);
		}
	}
}
