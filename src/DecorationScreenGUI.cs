/*
 * Runs the decoration screen's tab bar. Each tab click fills the shared selection panel with
 * background, draw-on or topping items, and clicking the same tab again shows or hides the panel.
 * The mystery button routes to OnSelectionChanged, which picks a random item for the current tab
 * and applies it through DecorationScreenScript or DrawOnColliderNew. ShowEatingScreen ends
 * decorating, switches to the eating GUI and settles any pending challenge. The selected indices
 * stored here are passed into the next random pick.
 */
using UnityEngine;

public class DecorationScreenGUI : MonoBehaviour {

	public static DecorationScreenGUI instance;

	/// <summary>
	/// Last index chosen per tab. These are written by mystery picks, and for draw-ons also by
	/// DrawOnColliderNew.
	/// </summary>
	internal int selectedDrawOnIndex;
	internal int selectedToppingIndex;
	internal int selectedBgIndex;

	public Texture2D stickersTobTabGFX;
	public UITexture centerBtn;
	/// <summary>
	/// When true, draw-on items are placed once as whole images, like toppings, instead of being
	/// painted by dragging. Start sets it for SodaMachineMaker.
	/// </summary>
	public bool shouldDrawOnActAsTopping;
	public UILabel mysteryButtonLabel;

	/// <summary>
	/// Compared with the type passed to OnTabClicked to tell a repeat click from a new tab. The
	/// initial "none" makes the first click always count as a new tab.
	/// </summary>
	private string currentScreenType = "none";
	/// <summary>
	/// Uses different strings from currentScreenType and is the value OnSelectionChanged matches
	/// against; it starts on the background tab.
	/// </summary>
	private string currentTabName = "BG";

	void Awake () {
		instance = this;
	}

	void Start () {
		GamePlayCommonGUI.instance.scriptToCallOnMysteryButtonClicked = this;	// reset it back;


		if (Game.currentGameType == GameType.SodaMachineMaker) {
			shouldDrawOnActAsTopping = true;
			centerBtn.mainTexture = stickersTobTabGFX;
		}

		GamePlayCommonGUI.instance.scriptToCallOnMysteryButtonClicked = this;	// reset it back;
		if(mysteryButtonLabel != null)
		{
			mysteryButtonLabel.text = Variables.mysteryFlavorAmount.ToString();
		}
	}

	public void ShowEatingScreen () {
		AudioManager.Play ("buttons");

		SelectionScreenScript.instance.selectionButton.SetActive (false);
		SelectionScreenScript.instance.StartPulsatingTopTab();
		
		if(SelectionScreenScript.instance.isShown){
			SelectionScreenScript.instance.BringItBack ();
		}
		MakersCommon.instance.drawOnCollider.SetActive (false);

		GamePlayCommonGUI.instance.decorationScreenGUI.SetActive (false);
		GamePlayCommonGUI.instance.eatingScreenGUI.SetActive (true);
		
		EatingCollider.instance.PrepareScreenForEating ();

		// A challenge counts only when the booth just finished is the one requested. Otherwise the
		// usual elation effect plays instead of the goal panel.
		if (Game.currentGameType == ChallengePopUp.requestedBoothType) {
			ChallengePopUp.challengeCompleted = true;
			GameObject panel = Resources.Load( "Panels/Panel - Goal") as GameObject;
			if(panel != null){
				NGUITools.AddChild(NGUITools.GetRoot(gameObject), panel);
			}
			
		} else {
			ElationManager.instance.ShowElation ();	
		}
		
		// Both branches record the finished booth and clear the request, so later eating screens
		// no longer match until a new request is set.
		ChallengePopUp.lastCompletedBoothType = Game.currentGameType;
		ChallengePopUp.requestedBoothType = GameType.None;
	}

	public void BackGroundTabClicked () {
		currentTabName = "BG";
		// Drawing works only on the draw-on tab; the other tabs switch the draw collider off.
		MakersCommon.instance.drawOnCollider.SetActive (false);
		OnTabClicked ("bg", MakersCommon.instance.bgMenuItem);
	}
	
	public void DrawOnTabClicked () {
		currentTabName = "DrawOn";
		DecorationScreenScript.colorCounter = 0;
		MakersCommon.instance.drawOnCollider.SetActive (true);
		OnTabClicked ("drawon", MakersCommon.instance.drawOnMenuItem);
	}
	
	public void ToppingsTabClicked () {
		currentTabName = "Topping";
		MakersCommon.instance.drawOnCollider.SetActive (false);
		OnTabClicked ("topping", MakersCommon.instance.toppingMenuItem);
	}

	void OnTabClicked(string currentType, GameObject itemPrefab){
		AudioManager.Play ("buttons");
		if (currentScreenType == currentType) {
			if (SelectionScreenScript.instance.isShown) {
				SelectionScreenScript.instance.BringItBack ();
			} else {
				SelectionScreenScript.instance.BringItForward ();
			}
		} else {
			// Switching tabs clears the generated-item counts of all three item types before the
			// new list is built.
			ToppingMenuItem.noOfItemsGenerated = 0;
			DrawOnMenuItem.noOfItemsGenerated = 0;
			BackGroundMenuItem.noOfItemsGenerated = 0;
			
			if(currentType == "topping"){
				// Uses three columns with rows rounded up: 10 toppings give ceil(3.33) = 4 rows.
				// Backgrounds and sticker-mode draw-ons use a fixed 3 × 4 grid.
				int noOfRows = Mathf.CeilToInt(DecorationScreenScript.instance.numberOfToppings / 3f);
				SelectionScreenScript.instance.PopulateScrollListWithItem(itemPrefab, 3, noOfRows, false, false, string.Empty, null, false, SelectionScreenType.Standard);
			}
			else if(currentType == "drawon"){
				if(shouldDrawOnActAsTopping){
					SelectionScreenScript.instance.PopulateScrollListWithItem(itemPrefab, 3, 4, false, false, string.Empty, null, false, SelectionScreenType.Standard);
				}
				else{
					int noOfRows = Mathf.CeilToInt(DecorationScreenScript.instance.numberOfDrawons / 3f);
					SelectionScreenScript.instance.PopulateScrollListWithItem(itemPrefab, 3, noOfRows, false, false, string.Empty, null, false, SelectionScreenType.Standard);
				}
			}
			else if(currentType == "bg"){
				SelectionScreenScript.instance.PopulateScrollListWithItem(itemPrefab, 3, 4, false, false, string.Empty, null, false, SelectionScreenType.Standard);
			}

			// A panel that is already shown is reset before being brought forward with the new
			// list.
			if(SelectionScreenScript.instance.isShown){
				SelectionScreenScript.instance.ResetToBeginning();
			}
			SelectionScreenScript.instance.BringItForward();
			currentScreenType = currentType;
		}
	}
	
	/// <summary>
	/// Each branch continues only when MysteryItemClicked returns true. It then draws an index from
	/// MakerUtility.GetRandomNumberExcept, passing the current selection and the generated count.
	/// Finally it applies the pick and stores it as the selection for the next call.
	/// </summary>
	internal void OnSelectionChanged () {
		GamePlayCommonGUI.instance.isMysteryClicked = false;
		if (currentTabName == "BG") {
			if (GamePlayCommonGUI.instance.MysteryItemClicked (Variables.mysteryBackgroundAmount) == false) {
				return;
			}
			
			int mysteryIndex = MakerUtility.GetRandomNumberExcept (selectedBgIndex, 4, BackGroundMenuItem.noOfItemsGenerated);
			print ("Random Bg = " + mysteryIndex);
			DecorationScreenScript.instance.ChangeBG (mysteryIndex);
			selectedBgIndex = mysteryIndex;
		} else if (currentTabName == "DrawOn") {
			if (GamePlayCommonGUI.instance.MysteryItemClicked (Variables.mysteryBackgroundAmount) == false) {
				return;
			}

			int mysteryIndex = MakerUtility.GetRandomNumberExcept (selectedDrawOnIndex, 4, DrawOnMenuItem.noOfItemsGenerated);
			print ("Random DrawOn = " + mysteryIndex);
			DrawOnColliderNew.instance.OnMysteryClicked (mysteryIndex);
			selectedDrawOnIndex = mysteryIndex;
		} else if (currentTabName == "Topping") {
			if (GamePlayCommonGUI.instance.MysteryItemClicked (Variables.mysteryBackgroundAmount) == false) {
				return;
			}
			
			int mysteryIndex = MakerUtility.GetRandomNumberExcept (selectedToppingIndex, 4, ToppingMenuItem.noOfItemsGenerated);
			print ("Random topping = " + mysteryIndex);
			DecorationScreenScript.instance.PlaceToppingOnScreen (mysteryIndex);
			selectedToppingIndex = mysteryIndex;
		}
	}

}
