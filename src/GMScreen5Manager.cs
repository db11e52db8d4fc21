/*
 * Flavour-choosing step for the gelato. Start fills the shared selection list with flavour items
 * and registers OnSelectionChanged as the click callback. Shortly after, it enables the mystery
 * button, which points back here. A selection, either picked or a paid mystery, stores the colour
 * in GelatoMakerMangerScript, tints the bottle, stream and mix, and resets the fill. Update then
 * grows the mix while the bag is tilted past 80 degrees and completes with an elation when full.
 */
using UnityEngine;

public class GMScreen5Manager : MonoBehaviour
{
	public GameObject flavorMixMenuItemPrefab;
	public GameObject flavorBag;
	public GameObject flavorFlow;
	public Transform flavorMix;
	public AudioSource pourSound;
	public Renderer bottleFlavor;
	public Texture2D topTabGFX;
	bool isFinished;
	float factor;
	
	void Start () {
		flavorBag.SetActive(false);
		flavorFlow.SetActive(false);
		flavorMix.localScale = Vector3.zero;
		Invoke("SetMysteryButton", 0.2f);
		
		// The static item counter is cleared before the list is filled, and the item colours come
		// from MakersCommon.
		FlavorMenuItem.noOfItemsGenerated = 0;
		FlavorMenuItem.flavorColors = MakersCommon.instance.flavorColors;
		SelectionScreenScript.instance.PopulateScrollListWithItem(flavorMixMenuItemPrefab, 3,3, false, true, string.Empty, topTabGFX);
		SelectionScreenScript.instance.scriptToInvokeWhenItemClicked = this;
		SelectionScreenScript.instance.methodToCallOnItemClicked = "OnSelectionChanged";
	}
	
	void SetMysteryButton()
	{
		GamePlayCommonGUI.instance.mysteryButton.SetActive(true);
		GamePlayCommonGUI.instance.scriptToCallOnMysteryButtonClicked = this;
	}
	
	public void OnSelectionChanged()
	{
		SelectionScreenScript.instance.StopPulsatingTopTab();
		flavorBag.SetActive(true);
		
		Color selectionColor = FlavorMenuItem.currentlySelectedColor;
		
		if(GamePlayCommonGUI.instance.isMysteryClicked) {
			// Failed payment leaves the bag shown and the old colour kept.
			if(!GamePlayCommonGUI.instance.MysteryItemClicked(Variables.mysteryFlavorAmount)) return;
			
			// The current colour is passed as the one to exclude from the random pick.
			selectionColor = MakerUtility.GetRandomColorExcept(GelatoMakerMangerScript.instance.currentSelectedColor, MakersCommon.instance.flavorColors);
		}
		
		GelatoMakerMangerScript.instance.currentSelectedColor = selectionColor;
		
		bottleFlavor.material.color = selectionColor;
		
		flavorFlow.GetComponent<Renderer>().material.color = selectionColor;
		
		flavorMix.GetComponent<Renderer>().material.SetColor("_TintColor", selectionColor);
		
		factor = 0;
		flavorMix.localScale = Vector3.zero;
		GamePlayCommonGUI.instance.tiltDeviceHelp.SetActive(true);
		// Cleared only on success; on the failure path MysteryItemClicked clears it.
		GamePlayCommonGUI.instance.isMysteryClicked = false;
	}
	
	void Update () {
		
		// Nothing pours while the selection list is open.
		if(SelectionScreenScript.instance.isShown) return;

		if(Mathf.DeltaAngle(0, flavorBag.transform.localEulerAngles.z) > 80) {
			GamePlayCommonGUI.instance.tiltDeviceHelp.SetActive(false);
			if(factor >= 1) {
				flavorFlow.SetActive(false);
				OnScreenDone();
				return;
			}
			flavorFlow.SetActive(true);
			// At 0.25 per second the fill takes about four seconds of tilt, and x grows twice as
			// fast, e.g. factor 0.5 gives scale (1, 0.5, 0.5).
			factor += Time.deltaTime * 0.25f;
			flavorMix.localScale = new Vector3(factor*2, factor, factor);
			
			if(pourSound && !pourSound.isPlaying) {
				pourSound.Play();
			}
		}
		else {
			
			if(pourSound && pourSound.isPlaying) {
				pourSound.Stop();
			}
			
			flavorFlow.SetActive(false);
		}
	}
	
	void OnScreenDone()
	{
		// The bag's rotation is reset to upright before it is hidden.
		flavorBag.transform.localEulerAngles = new Vector3(0, 0, 0); 
		flavorBag.SetActive(false);
		isFinished = true;
		GamePlayCommonGUI.instance.OnScreenDone(true);
	}
}
