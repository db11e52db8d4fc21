/*
 * Shared GUI controller for the maker gameplay scene, reached through a static instance set in
 * Awake. Screen managers report completion through OnScreenDone, which hides the instruction and
 * skip button and shows the next button. NextButtonClicked then clears the helper prompts and
 * tool, closes the selection list and asks ScreenManager for the next screen. Skip and mystery
 * actions spend coins through ConsumeCoins, and the coin store opens when the balance is short.
 * The mystery button calls OnSelectionChanged by name on whichever script registered in
 * scriptToCallOnMysteryButtonClicked. Purchase events are subscribed in Start and removed in
 * OnDestroy.
 */
using UnityEngine;

/// <summary>
/// Handles the gameplay gui items
/// </summary>
public class GamePlayCommonGUI : MonoBehaviour
{
	public static GamePlayCommonGUI instance;
	/// <summary>
	/// Assigned by screen managers; MisteryButtonClicked invokes OnSelectionChanged on it by name,
	/// so any script assigned here needs a method of that name.
	/// </summary>
	internal MonoBehaviour scriptToCallOnMysteryButtonClicked;

	public GameObject homeButton;
	public GameObject nextScreenButton;
	public GameObject buyAllButton;
	public GameObject skipButton;
	public GameObject instructionContainer;
	public GameObject shakeDeviceHelp;
	public GameObject tiltDeviceHelp;
	public GameObject mysteryButton;
	public GameObject mysteryParticlesPrefab;
	public GameObject coinStuff;
	public GameObject selterexButton;
	public GameObject gameLogo;
	

	public UILabel decorScreenCoinsText;
	public UILabel eatScreenCoinsText;



	public GameObject makerScreenGUI;
	public GameObject decorationScreenGUI;
	public GameObject eatingScreenGUI;

	public UILabel instructionText;


	public UILabel coinsAmount;
	/// <summary>
	/// Set when the mystery button is pressed and read by the selection handler to take the paid
	/// random path; further presses are ignored until it is cleared.
	/// </summary>
	internal bool isMysteryClicked;

	private UILabel mysteryCostLabel;
	private UILabel skipCostLabel;
	public UILabel eatScreenInstructionText;

	public GameObject tutorialHand;

	// Use this for initialization

	private void Awake()
	{
		instance = this;
	}

	void Start()
	{
		UpdateCoinsGUIText();

		makerScreenGUI.SetActive(true);
		decorationScreenGUI.SetActive(false);
		eatingScreenGUI.SetActive(false);

		// The button is briefly activated because GetComponentInChildren skips inactive children
		// by default, and it is hidden again once the cost label is found.
		if(skipButton != null) {
			skipButton.SetActive(true);
			skipCostLabel = skipButton.GetComponentInChildren<UILabel>();
			skipCostLabel.text = Variables.skipAmount.ToString();
			skipButton.SetActive(false);
		}

		if(mysteryButton != null) {
			mysteryButton.SetActive(true);
			mysteryCostLabel = mysteryButton.GetComponentInChildren<UILabel>();
			mysteryCostLabel.text = Variables.mysteryFlavorAmount.ToString();
			mysteryButton.SetActive(false);
		}

        // Once everything is owned, the buy-all button is hidden and skip and next take over its
        // anchors.
        if(Game.IsEverythingPurchased() && buyAllButton != null) {
			buyAllButton.SetActive(false);
			SetAnchors();
		}
		
		mysteryButton.SetActive(false);

		nextScreenButton.SetActive(false);

		coinsAmount.text = Game.NumCoins.ToString();
		
		Unibiller.onPurchaseCompleteEvent += HandlePurchaseCompleteEvent;
	}

	void OnDestroy() {
		// Removing the handler keeps the static event from calling into this component after it is
		// destroyed.
		Unibiller.onPurchaseCompleteEvent -= HandlePurchaseCompleteEvent;
	}
	
	//Fired by the button
	public void ShowDecorationScreen()
	{
		makerScreenGUI.SetActive(false);
		decorationScreenGUI.SetActive(true); 
	}
	
	//Fired by the button
	public void HomeButtonClicked()
	{
		AudioManager.Play("buttons");
		Game.showInterstitialAfterReturningFromMinigame = true;
		Application.LoadLevel("Main Menu");
	}
	
	public void SelterexButtonClicked()
	{
		GlobalObject.instance.MoreGames();
	}
	
	//called by the next button in the GUI in Gameplay Scene
	public void NextButtonClicked()
	{
		AudioManager.Play("buttons");
		
		tiltDeviceHelp.SetActive(false);
		shakeDeviceHelp.SetActive(false);
		mysteryButton.SetActive(false);

		ToolsManager.instance.HideTool();

		// The selection list is closed, if shown, before the next screen loads.
		SelectionScreenScript.instance.selectionButton.SetActive(false);
		SelectionScreenScript.instance.StartPulsatingTopTab();

		if(SelectionScreenScript.instance.isShown) {
			SelectionScreenScript.instance.BringItBack();
		}

		ScreenManager.instance.LoadNextScreen();
		nextScreenButton.SetActive(false);
	}
	
	public void ShowInstruction(string instText = "Instruction Here !!")
	{
		instructionContainer.SetActive(true);
		instructionText.text = instText;
	}
	
	public void HideInstruction()
	{
		instructionContainer.SetActive(false);
	}
	
	public void SkipButtonClicked()
	{
		// With too few coins only the store opens, e.g. a skip cost of 20 with 15 coins spends
		// nothing.
		if(Game.NumCoins < Variables.skipAmount) {
			AudioManager.Play("buttons");
			ShowCoinStore ();
			return;
		}

		tutorialHand.SetActive(false);
		ConsumeCoins(Variables.skipAmount);
		skipButton.SetActive(false);
		NextButtonClicked();
	}
	
	// Without a parameter, so Invoke("EnableNextButton", delay) can call it by name.
	public void EnableNextButton()
	{
		nextScreenButton.SetActive(true);
	}

	public void EnableNextButton(bool allow)
	{
		nextScreenButton.SetActive(allow);
	}

	public void HideNextButton()
	{
		nextScreenButton.SetActive(false);
	}
	
	public void EnableSkipButton()
	{
		skipButton.SetActive(true);
	}
	
	public void HideSkipButton()
	{
		skipButton.SetActive(false);
	}
	
	
	public void EatAgainButtonClicked()
	{
		AudioManager.Play("buttons");
		EatingScreenGUI.instance.EatAgainButtonClicked();
	}
	
	public void BuyAllButtonClicked()
	{
		if(SelectionScreenScript.instance.isShown) {
			SelectionScreenScript.instance.BringItBack();
		}
		AudioManager.Play("buttons");
		InAppBridge.instance.InitiateProductPurchase("com.selterex.pizzafoodmaker.fullversion", "Maker_Games");
	}

	public void ShowEatScreeninstruction(string _text)
	{
		eatScreenInstructionText.text = _text;
	}

	/// <summary>
	/// The purchase product is chosen by the current game type, and any other type starts no
	/// purchase.
	/// </summary>
	public void BuyNow(){
		switch (Game.currentGameType) {
		case GameType.PizzaMaker:
			InAppBridge.instance.InitiateProductPurchase("com.selterex.pizzafoodmaker.pizza", "Maker_Games");
			break;
		case GameType.CannoliMaker:
			InAppBridge.instance.InitiateProductPurchase("com.selterex.pizzafoodmaker.mystery", "Maker_Games");
			break;
		case GameType.GelatoMaker:
			InAppBridge.instance.InitiateProductPurchase("com.selterex.pizzafoodmaker.gelato", "Maker_Games");
			break;
		case GameType.PizzaCatch:
			InAppBridge.instance.InitiateProductPurchase("com.selterex.pizzafoodmaker.pizza.catch", "Maker_Games");
			break;
		}
	}

	public void OnScreenDone(bool ShowElation)
	{
		AudioManager.Play("screencomplete");
		// Pass true to show the elation, which is hidden two seconds later.
		if(ShowElation) {
			ElationManager.instance.ShowElation();
			ElationManager.instance.Invoke ("HideElation", 2.0f);
		}
		HideInstruction();
		nextScreenButton.SetActive(true);
		instance.HideSkipButton();
	}
	
	public void ConsumeCoins(int amount)
	{
		// No lower bound is applied here; SkipButtonClicked and MysteryItemClicked check the
		// balance before calling.
		Game.NumCoins -= amount;
		UpdateCoinsGUIText();
	}
	
	public bool MysteryItemClicked(int amount)
	{
		// Returns false, clears the mystery flag and opens the store when the player cannot afford
		// it, so the caller must stop.
		if(Game.NumCoins >= amount) {

			// Paid path, e.g. cost 30 with 50 coins: the list closes, 20 coins remain and the
			// particles spawn at (0, 0, -3).
			if(SelectionScreenScript.instance.isShown) {
				SelectionScreenScript.instance.BringItBack();
			}
			ConsumeCoins(amount);
			Instantiate(mysteryParticlesPrefab, new Vector3(0, 0, -3), Quaternion.identity);
			return true;
		}
		else {
			isMysteryClicked = false;
			ShowCoinStore();
			return false;
		}
	}
	
	public void ShowCoinStore()
	{
		if(SelectionScreenScript.instance.isShown) {
			SelectionScreenScript.instance.BringItBack();
		}
		AudioManager.Play("buttons");
		CoinStorePopup.Show ();
	}
	
	public void MisteryButtonClicked()
	{
		// Ignored while an earlier mystery press is still pending.
		if(isMysteryClicked) return;

		AudioManager.Play("buttons");
		isMysteryClicked = true;
		if(SelectionScreenScript.instance.isShown) {
			SelectionScreenScript.instance.BringItBack();
		}
		if(scriptToCallOnMysteryButtonClicked != null) {
			Debug.Log("GameObject that did it: "+scriptToCallOnMysteryButtonClicked.name);
			scriptToCallOnMysteryButtonClicked.Invoke("OnSelectionChanged", 0.0f);
		}
	}
	
	//Called when the Coin amount changes in GUI
	public void UpdateCoinsGUIText()
	{
		
		// The label is looked up each call by the object name Coin Text, replacing whatever
		// reference the field held.
		coinsAmount = GameObject.Find("Coin Text").GetComponent<UILabel>();
		// The format groups thousands, e.g. 12345 shows as 12,345 and 0 shows as 0.
		coinsAmount.text = string.Format("{0:#,###0}", Game.NumCoins);
		// The decoration and eating labels are copied only while active, so an inactive one keeps
		// its old value until a later call.
		if(decorScreenCoinsText.gameObject.activeSelf) {
			decorScreenCoinsText.text = coinsAmount.text;
		}

		if(eatScreenCoinsText.gameObject.activeSelf) {
			eatScreenCoinsText.text = coinsAmount.text;
		}
	}

	private void HandlePurchaseCompleteEvent (Unibill.PurchaseEvent obj)
	{
        // The buttons react only when a purchase leaves everything owned; they are moved to fixed
        // local positions instead of re-anchored as in Start.
        if(obj.PurchasedItem != null && Game.IsEverythingPurchased()) {
			buyAllButton.SetActive(false);
			nextScreenButton.transform.localPosition = new Vector3(252.4f, -422.6f, 0);
			skipButton.transform.localPosition = new Vector3(234.5703f, -441f, 0);
        }
    }
	
	public void ShowMakerStore()
	{
		if(SelectionScreenScript.instance.isShown) {
			SelectionScreenScript.instance.BringItBack();
		}
		AudioManager.Play("buttons");
		MakerStorePopup.Show ();
	}

	/// <summary>
	/// Copies the buy-all sprite's top and bottom anchors onto skip and next, so they sit where
	/// buy-all did once it is hidden.
	/// </summary>
	public void SetAnchors()
	{
		UIRect.AnchorPoint bottomAnchorPoint = buyAllButton.transform.GetComponent<UISprite>().bottomAnchor;
		UIRect.AnchorPoint topAnchorPoint = buyAllButton.transform.GetComponent<UISprite>().topAnchor;
		
		skipButton.transform.GetComponent<UIWidget>().bottomAnchor = bottomAnchorPoint;
		skipButton.transform.GetComponent<UIWidget>().topAnchor = topAnchorPoint;
		
		nextScreenButton.transform.GetComponent<UISprite>().bottomAnchor = bottomAnchorPoint;
		nextScreenButton.transform.GetComponent<UISprite>().topAnchor = topAnchorPoint;
	}
}
