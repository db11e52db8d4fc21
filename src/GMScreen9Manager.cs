/*
 * Runs the cone-picking screen. It fills the shared selection list with cone items and registers
 * itself, by method name, to receive item clicks. After 0.2 seconds it shows the mystery button
 * and gives the list a short swipe. A click applies the chosen cone texture, or a random one for a
 * mystery pick, and ends the screen; half a second later the cone pops in with a spin-and-grow
 * tween. While the selection list is shown, the cone and the next button are hidden every frame.
 */
using UnityEngine;
using System.Collections;

public class GMScreen9Manager : MonoBehaviour {
	public GameObject cone;
	public GameObject gelatoConePrafab;
	public Texture2D topTabGFX;

	SpringPanel springPanelScript;
	
	TweenRotation _coneRotateTween;
	TweenScale _coneScaleTween;
	
	void Start () {
		springPanelScript = SelectionScreenScript.instance.scrollView.gameObject.GetComponent<SpringPanel>();
		
		// The count is reset before populating, so the mystery pick below reads a count that
		// starts from zero on this screen.
		GelatoConeItem.noOfItemsGenerated = 0;
		SelectionScreenScript.instance.PopulateScrollListWithItem(gelatoConePrafab, 9, 1, false, true, string.Empty, topTabGFX, false, SelectionScreenType.SingleRowHorizontal);
		SelectionScreenScript.instance.scriptToInvokeWhenItemClicked = this;
		SelectionScreenScript.instance.methodToCallOnItemClicked = "OnSelectionChanged";
		Invoke ("SetMysteryButton", 0.2f);

		cone.SetActive (false);
		
		_coneRotateTween = cone.AddComponent<TweenRotation>();
		_coneRotateTween.from = new Vector3(0,0,180);
		_coneRotateTween.to = Vector3.zero;
		
		_coneScaleTween = cone.AddComponent<TweenScale>();
		_coneScaleTween.from = Vector3.zero;
		// The target is the cone's scale as set in the scene, so the tween grows it from zero back
		// to its own size.
		_coneScaleTween.to = new Vector3(cone.transform.localScale.x, cone.transform.localScale.y, cone.transform.localScale.z);
	}
	
	void SetMysteryButton () {
		//Activate the mystery 
		GamePlayCommonGUI.instance.mysteryButton.SetActive(true);
		GamePlayCommonGUI.instance.scriptToCallOnMysteryButtonClicked = this;
		StartCoroutine(ShowEffectRoutine());
	}
	
	public void OnSelectionChanged () {
		GelatoMakerMangerScript.instance.currentConeTexture = GelatoMakerMangerScript.instance.coneTexture[GelatoConeItem.currentlySelectedItemIndex];
		#region MYstery functionality
		if (GamePlayCommonGUI.instance.isMysteryClicked) {
			if (!GamePlayCommonGUI.instance.MysteryItemClicked(Variables.mysteryFlavorAmount)) {
				return;
			}
			
			// Random.Range with ints leaves out the upper bound, so with 9 items generated the
			// index is 3 to 8.
			int index=Random.Range(3, GelatoConeItem.noOfItemsGenerated);
			
			
			GelatoMakerMangerScript.instance.currentConeTexture = GelatoMakerMangerScript.instance.coneTexture[index];
		}
		
		#endregion
		
		if (SelectionScreenScript.instance.isShown)
			SelectionScreenScript.instance.BringItBack();
		
		
		SelectionScreenScript.instance.StopPulsatingTopTab();
		
		StartCoroutine(ShowCone());
		
		// This is called right away, so the screen is done before the cone coroutine has shown the
		// cone.
		OnScreenDone();
	}
	
	IEnumerator ShowCone () {
		yield return new WaitForSeconds(0.5f);
		
		if (cone.activeSelf == false)
			cone.SetActive(true);
		
		//Reset all anims
		_coneRotateTween.ResetToBeginning();
		_coneScaleTween.ResetToBeginning();
		
		//Play
		_coneRotateTween.PlayForward();
		_coneScaleTween.PlayForward();

		cone.GetComponent<Renderer>().material.mainTexture = GelatoMakerMangerScript.instance.currentConeTexture;
		GamePlayCommonGUI.instance.isMysteryClicked = false;
	}
	
	void LateUpdate () {
		if (SelectionScreenScript.instance.isShown) {
			GamePlayCommonGUI.instance.HideNextButton();
			cone.SetActive(false);
		}
	}
	
	public IEnumerator ShowEffectRoutine () {
		yield return new WaitForSeconds(0.5f);
		
		// Snaps the list far left with a very stiff spring, lets it drift back to 0 with a soft
		// one, then sets a medium strength for later moves.
		springPanelScript.target = new Vector3(-1700,0,0);
		springPanelScript.strength = 10000;
		springPanelScript.enabled = true;
		
		yield return new WaitForSeconds(0.5f);
		
		springPanelScript.target = new Vector3(0,0,0);
		springPanelScript.strength = 2;
		springPanelScript.enabled = true;
		
		yield return new WaitForSeconds(2f);
		
		springPanelScript.strength = 8;
	}
	
	void OnScreenDone () {
		GamePlayCommonGUI.instance.OnScreenDone(false);
	}
}
