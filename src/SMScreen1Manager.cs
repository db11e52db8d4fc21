/*
 * Runs the glass-choice step. It fills the shared selection screen with 9 glass items and, after a
 * short delay, shows the mystery button and plays a scroll hint. When a selection comes back, it
 * animates the chosen glass into view. A mystery pick replaces the glass with a random one before
 * that. The chosen texture and its 1-based index live on SodaMachineMakerManager, where later
 * screens read them. While the selection screen is shown, LateUpdate keeps the cup and the Next
 * button hidden every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class SMScreen1Manager : MonoBehaviour
{
	public GameObject sodaCup;
	public Renderer sodaFront;
	public GameObject sodaGlassPrefab;
	public Texture2D topTabGFX;
	
	SpringPanel springPanelScript;
    
    TweenRotation _sodaRotateTween;
    TweenScale _sodaScaleTween;

	void Start ()
	{
		// The glass item counter has to be zero before the list is filled. The mystery range below
		// uses it as its upper bound.
		SodaGlassItem.noOfItemsGenerated = 0;
		
		// The SpringPanel cached here is driven later by ShowEffectRoutine to nudge the list.
		springPanelScript = SelectionScreenScript.instance.scrollView.gameObject.GetComponent<SpringPanel>();

		SelectionScreenScript.instance.PopulateScrollListWithItem(sodaGlassPrefab, 9, 1, false, true, string.Empty, topTabGFX, false, SelectionScreenType.SingleRowHorizontal);
		SelectionScreenScript.instance.scriptToInvokeWhenItemClicked = this;
		// The selection screen calls this method by name, so the string must match
		// OnSelectionChanged.
		SelectionScreenScript.instance.methodToCallOnItemClicked = "OnSelectionChanged";
		
		// The delay lets the list population and GamePlayCommonGUI set-up run first.
		Invoke("SetMysteryButton", 0.2f);
		
        // So we can animate the selected glass
        sodaCup.SetActive(false);
        _sodaRotateTween = sodaCup.AddComponent<TweenRotation>();
        // Each reveal starts upside down at zero scale, then turns upright and grows to full size.
        _sodaRotateTween.from = new Vector3(0, 0, 180);
        _sodaRotateTween.to = Vector3.zero;
        _sodaScaleTween = sodaCup.AddComponent<TweenScale>();
        _sodaScaleTween.from = Vector3.zero;
        _sodaScaleTween.to = Vector3.one;
	}
	
	void SetMysteryButton()
	{
		GamePlayCommonGUI.instance.mysteryButton.SetActive(true);
		GamePlayCommonGUI.instance.scriptToCallOnMysteryButtonClicked = this;
		
		StartCoroutine(ShowEffectRoutine());
	}
	
	public void OnSelectionChanged()  // this isn't called just when selection is made 
	{									// but also when screen is brought back, or the close button is clicked
		// Closes the list if it is still open, so LateUpdate stops hiding the cup.
		if(SelectionScreenScript.instance.isShown)
			SelectionScreenScript.instance.BringItBack();
			
		SelectionScreenScript.instance.StopPulsatingTopTab();
		
		if(GamePlayCommonGUI.instance.isMysteryClicked)
		{
			// This function would return falsef if we have ran out of mystery powerups
			// In this case it turns off the check and we return from here without changing anything
			if (!GamePlayCommonGUI.instance.MysteryItemClicked(Variables.mysteryFlavorAmount))
			{
				return;
			}
			
			// A random glass from index 3 up, other than the current one.
			int randomIndex = MakerUtility.GetRandomNumberExcept(SodaMachineMakerManager.instance.selectedGlassIndex - 1, 3, SodaGlassItem.noOfItemsGenerated);
			
			// randomIndex is 0-based while file names and the stored index are 1-based. A
			// randomIndex of 4 loads "Glass_Front_5" and stores 5. The call two lines up subtracts
			// 1 to turn the stored index back into the 0-based one it excludes.
			SodaMachineMakerManager.instance.selectedGlassTexture = Resources.Load("SodaCup/Glass_Front_" + (randomIndex+1)) as Texture2D;
			SodaMachineMakerManager.instance.selectedGlassIndex = randomIndex + 1;			
		}
		
		StartCoroutine(ShowBottle());
		// This runs at once, while ShowBottle is still waiting its half second.
		OnScreenDone();
	}
	
	IEnumerator ShowBottle()
	{
		// Waits so the list's slide-out can play before the cup appears.
		yield return new WaitForSeconds(0.5f);
		
	    if (!sodaCup.activeSelf)
	    {
            sodaCup.SetActive(true);
	    }
        // Rewinding both tweens lets the reveal replay each time the choice changes.
        _sodaRotateTween.ResetToBeginning();
        _sodaScaleTween.ResetToBeginning();
        _sodaRotateTween.PlayForward();
        _sodaScaleTween.PlayForward();
		sodaFront.material.mainTexture = SodaMachineMakerManager.instance.selectedGlassTexture;
		// Clears the mystery flag only after the new texture is applied.
		GamePlayCommonGUI.instance.isMysteryClicked = false;
	}
	
	void LateUpdate()
	{
		if(SelectionScreenScript.instance.isShown)
		{
			GamePlayCommonGUI.instance.HideNextButton();
			sodaCup.SetActive(false);
		}		
	}

	public IEnumerator ShowEffectRoutine()
	{
		yield return new WaitForSeconds(0.5f);
		
		// A very stiff spring toward x = -1700 jerks the list along quickly.
		springPanelScript.target = new Vector3(-1700, 0f, 0f);
		springPanelScript.strength = 10000;
		springPanelScript.enabled = true;
		
		yield return new WaitForSeconds(0.5f);
		
		springPanelScript.target = new Vector3(0f, 0f, 0f);
		// A soft spring back to 0 lets the list ease home, which shows the player it can scroll.
		springPanelScript.strength = 2;
		springPanelScript.enabled = true;
		
		yield return new WaitForSeconds(2);
		
		// After the hint has played, the strength is set to a middle value for normal use.
		springPanelScript.strength = 8;
	}
	
    private void OnScreenDone()
    {
		GamePlayCommonGUI.instance.OnScreenDone(false);
	}
}
