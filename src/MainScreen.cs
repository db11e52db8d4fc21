/*
 * Drives the main menu. Awake loads settings and hides the buy-all and store buttons once
 * everything is owned. Start subscribes to Unibiller purchase events, restores transactions on
 * first boot, shows the coin total and polls every two seconds before showing the more-games
 * button. Button handlers play a click sound and open screens, popups or purchases; OnDestroy
 * cancels the polling and unsubscribes.
 */
using UnityEngine;
using Prime31;
using Unibill;
public class MainScreen : MonoBehaviour {
	/// <summary>
	/// Set in Awake to the most recently awakened instance.
	/// </summary>
	public static MainScreen instance;
	public AudioSource mainMenuMusic;
	public Transform resetContainer;
	public GameObject buyAllButton, makerStoreButton,moreGamesButton;
	public GameObject particlesCamera,playButtonEffect;
	public UILabel totalCoinsLeftText;
	public TweenScale playTween;
	void Awake () {
		instance = this;
		Game.LoadGameSettings();
		if(Game.IsEverythingPurchased()){
			buyAllButton.SetActive(false);
			makerStoreButton.SetActive(false);
		}
	}
	void Start () {
		Unibiller.onPurchaseCompleteEvent += this.HandleonPurchaseCompleteEvent;
		// The "First Boot" flag is written and saved right after the restore, so the restore is
		// requested only on the first run.
		if ( PlayerPrefs.GetInt ( "First Boot" , 0 ) == 0 ) {
			Unibiller.restoreTransactions();
			PlayerPrefs.SetInt ( "First Boot" , 1 );
			PlayerPrefs.Save();
		}
		UpdateCoinsGUIText();
		InvokeRepeating("showRay",0f,2f);
	}
	/// <summary>
	/// Runs every two seconds from Start until the key exists, then cancels itself.
	/// </summary>
	void showRay(){
		if(PlayerPrefs.HasKey("FirstTimeMoreGames")){
			moreGamesButton.SetActive(true);
			CancelInvoke("showRay");
		}
	}
	void OnDestroy() {
		CancelInvoke("showRay");
		Unibiller.onPurchaseCompleteEvent -= this.HandleonPurchaseCompleteEvent;		
	}

	public void _PlayButtonClicked(){
		MainMenuScreenHandler.startAtBoothSelect = true;
		MainMenuScreenHandler.instance.EnableScreen(MainMenuScreenHandler.MainMenuScreens.BoothSelectionScreen);
		if(playTween){
			playTween.ResetToBeginning();
		}
	}

	/// <summary>
	/// The play tween starts at once, while the screen switch waits one second through Invoke;
	/// _PlayButtonClicked then rewinds the tween.
	/// </summary>
	public void PlayButtonClicked(){
		AudioManager.Play("buttons");
		Instantiate(playButtonEffect,new Vector2(0,0.2f),Quaternion.identity);
		Invoke("_PlayButtonClicked",1f);
		playTween.enabled = true;
		playTween.PlayForward();
	}
	
	public void SettingsButtonClicked(){
		AudioManager.Play("buttons");
		MainMenuCameraMovement.instance.MoveCameraTo("Settings Screen",0f);
	}

	public void ResetButtonClicked(){
		Game.Reset();
		AudioManager.Play("buttons");
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public void MakerStoreButtonClicked(){
		AudioManager.Play("buttons");
		MakerStorePopup popup = MakerStorePopup.Show();
		// Booth content is hidden only when the booth screen is active and is shown again when the
		// popup closes; if Show returns null, it stays hidden.
		if(MainMenuScreenHandler.instance.boothSelectionScreen.isActiveAndEnabled){
			BoothSelectionScreen.instance.ShowBoothStuff(false);
			if(popup != null){
				popup.OnClose.AddListener( () => {
					BoothSelectionScreen.instance.ShowBoothStuff(true);
				});
			}
		}	
	}

	public void CoinStoreButtonClicked(){
		AudioManager.Play("buttons");
		CoinStorePopup popup = CoinStorePopup.Show();
		if(MainMenuScreenHandler.instance.boothSelectionScreen.isActiveAndEnabled){
			BoothSelectionScreen.instance.ShowBoothStuff(false);
			if(popup != null){
				popup.OnClose.AddListener( () => {
					BoothSelectionScreen.instance.ShowBoothStuff(true);
				});
			}
		}	
	}

	public void OnSelterexRayButtonClicked(){
		AudioManager.Play("buttons");
		if(GlobalObject.instance){
			GlobalObject.instance.MoreGames();
		}
	}

	public void UpdateCoinsGUIText(){
		// The format groups thousands, so 12345 shows as 12,345 and 0 shows as 0.
		totalCoinsLeftText.text = string.Format("{0:#,###0}", Game.NumCoins);	
	}

	public void BuyAllButtonClicked(){
		AudioManager.Play("buttons");
		InAppBridge.instance.InitiateProductPurchase("com.selterex.pizzafoodmaker.fullversion","Main_Menu");
	}
	
	public void PrivacyPolicyClicked(){
		TTCommon.LogEvent("For_Parents", false,"Clicked_From_Scene",GlobalObject.instance.currentSceneName);
		
		AudioManager.Play("buttons");
		// When offline, an alert is shown instead of opening the privacy page.
		if(Application.internetReachability == NetworkReachability.NotReachable){
			EtceteraAndroid.showAlert ("Sorry!", "Please check your internet connection and try again.", "OK");
		}else
			Application.OpenURL("http://www.tabtale.com/privacy-policy/");
	}

	void HandleonPurchaseCompleteEvent (PurchaseEvent obj)
	{
		// Rechecks after every completed purchase that carries an item, and hides both buttons
		// once everything is owned.
		if(obj.PurchasedItem!= null && Game.IsEverythingPurchased()){
			buyAllButton.SetActive(false);
			makerStoreButton.SetActive(false);
		}
	}
}
