/*
 * A store popup opened through the menu stack. On Awake it hides the restore button, plays a
 * sound, logs the visit, fills each button's label and starts a coroutine that springs the scroll
 * view away and back. While enabled, it listens for completed purchases and refreshes the labels.
 * The buy handlers start a purchase by product id through InAppBridge.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Unibill;

public class MakerStorePopup : Popup{
	/// <summary>
	/// Prefab path that Show passes to MenuStack.PushPopup.
	/// </summary>
	private const string PopupPrefabName = "Popups/Popup_MakerStore";
	
	[SerializeField] private UIScrollView _scrollView;
	
	public GameObject unlockAll,canolli,gelato,pizza,mozzarella,spegettie,soda,pizzaCatch,noAdsObject;
	public GameObject restorePurchasesObject;

	protected override void Awake() {
		base.Awake();

		restorePurchasesObject.SetActive(false);
		AudioManager.Play("open_store");

		TTCommon.LogEvent("Got_to_Store", false,"Scene_Source",GlobalObject.instance.currentSceneName);

		RefreshButtonText ();
		StartCoroutine(ProcessScrollStoreContents());
		
	}

	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable means the handler runs only while the popup
	/// is enabled.
	/// </summary>
	void OnEnable(){
		Unibiller.onPurchaseCompleteEvent += this.HandlePurchaseCompleteEvent;
	}

	void OnDisable(){
		Unibiller.onPurchaseCompleteEvent -= this.HandlePurchaseCompleteEvent;
	}

	void HandlePurchaseCompleteEvent (PurchaseEvent purchaseEvent) {
		if(purchaseEvent.PurchasedItem == null)
			return;
		RefreshButtonText();
	}
	
	/// <summary>
	/// Waits 0.2 s and pulls the view to y 444 with a strong spring, then after another 0.2 s lets
	/// a weak spring ease it back to 0.
	/// </summary>
	IEnumerator ProcessScrollStoreContents() {
		yield return new WaitForSeconds(0.2f);
		SpringPanel springPanel = _scrollView.GetComponent<SpringPanel>();
		springPanel.target = new Vector3(0,444f,0);
		springPanel.strength = 1000f;
		springPanel.enabled = true;
		
		yield return new WaitForSeconds(0.2f);
		springPanel.target = new Vector3(0,0,0);
		springPanel.strength = 2f;
		springPanel.enabled = true;
	}
	
	public void RefreshButtonText(){
		// The full-version button is marked owned by the overall ownership check rather than by a
		// single flag.
		if(Game.IsEverythingPurchased()){
			ApplySettings(unlockAll,1,"com.selterex.pizzafoodmaker.fullversion");
		}else{
			ApplySettings(unlockAll,0,"com.selterex.pizzafoodmaker.fullversion");
		}
		ApplySettings(canolli,Game.cannoliMakerUnlocked,"com.selterex.pizzafoodmaker.mystery");
		ApplySettings(gelato,Game.gelatoMakerUnlocked,"com.selterex.pizzafoodmaker.gelato");
		ApplySettings(mozzarella,Game.mozarellaSticksMakerUnlocked,"com.selterex.pizzafoodmaker.mozzarella");
		ApplySettings(soda,Game.sodaMachineMakerUnlocked,"com.selterex.pizzafoodmaker.soda");
		ApplySettings(pizza,Game.pizzaMakerUnlocked,"com.selterex.pizzafoodmaker.pizza");
		ApplySettings(spegettie,Game.spaghettiAndMeatBallsMakerUnlocked,"com.selterex.pizzafoodmaker.spaghetti.meatballs");
		ApplySettings(pizzaCatch,Game.pizzaCatchUnlocked,"com.selterex.pizzafoodmaker.pizza.catch");
		ApplySettings(noAdsObject,Game.noAdsUnlocked,"com.selterex.pizzafoodmaker.noads");
	}

	public static MakerStorePopup Show() {
		return MenuStack.PushPopup<MakerStorePopup>(PopupPrefabName);
	}

	/// <summary>
	/// An isUnlocked value of exactly 1 shows "Owned" and disables the button's collider; any other
	/// value counts as not owned. In that case the label shows the localized price only when
	/// Unibiller is initialised, knows the id and has a non-null price, and otherwise falls back to
	/// "Get it!".
	/// </summary>
	void ApplySettings(GameObject currentButton,int isUnlocked,string purchaseID){
		UILabel buttonLabel = currentButton.GetComponentInChildren<UILabel>();
		if(isUnlocked == 1){
			buttonLabel.text = "Owned";
			currentButton.GetComponent<Collider>().enabled = false;
			// Only the button for this product id hides its Mystery child.
			if(purchaseID == "com.selterex.pizzafoodmaker.mystery"){
				currentButton.transform.FindChild("Mystery").gameObject.SetActive(false);
			}
		}else if(Unibiller.Initialised){
			if(Unibiller.GetPurchasableItemById(purchaseID)!=null){
				string price = Unibiller.GetPurchasableItemById(purchaseID).localizedPriceString;
				if(price!=null){
					buttonLabel.text = price;
				}else{
					buttonLabel.text = "Get it!";
				}
			}else
				buttonLabel.text = "Get it!";
		}else{
			buttonLabel.text = "Get it!";
		}
	}
	
	/// <summary>
	/// Every buy handler goes through here with the source tag "Maker_Store".
	/// </summary>
	void PurchaseProduct(string id){
		AudioManager.Play("buttons");
		InAppBridge.instance.InitiateProductPurchase(id,"Maker_Store");
	}

	public void OnRestorePurchasesButtonPressed(){
		AudioManager.Play("buttons");

		Unibiller.restoreTransactions();
	}

	public void OnNoAdsButtonPressed(){
		PurchaseProduct("com.selterex.pizzafoodmaker.noads");
	}

	public void OnBuyAllMakersButtonClicked(){
		PurchaseProduct("com.selterex.pizzafoodmaker.fullversion");
	}

	public void PurchaseMozzarellaStickMaker(){
		PurchaseProduct("com.selterex.pizzafoodmaker.mozzarella");
	}

	public void PurchasePizzaMaker(){
		PurchaseProduct("com.selterex.pizzafoodmaker.pizza");
	}

	public void PurchaseSodaMaker(){
		PurchaseProduct("com.selterex.pizzafoodmaker.soda");
	}

	public void PurchaseCannoliMaker(){
		PurchaseProduct("com.selterex.pizzafoodmaker.mystery");
	}

	public void PurchaseGelatoMaker(){
		PurchaseProduct("com.selterex.pizzafoodmaker.gelato");
	}

	public void PurchaseSphagettiMeatBallMaker(){
		PurchaseProduct("com.selterex.pizzafoodmaker.spaghetti.meatballs");
	}

	public void PurchasePizzaCatchMiniGame(){
		PurchaseProduct("com.selterex.pizzafoodmaker.pizza.catch");
	}
}
