/*
 * Controls the booth map screen through a single static instance, which tiles, the challenge popup
 * and the main menu use. Opening plays a book animation together with a spring-driven slide of the
 * scroll panel. Closing plays the same clip backwards and then hands control back to
 * MainMenuScreenHandler. The map is hidden while store or goal popups are up and shown again when
 * they close. RefreshBooth runs ApplySettings again on every tile after purchases or challenge
 * changes.
 */
using UnityEngine;
using System.Collections;
using TabTale.Plugins.PSDK;

public class BoothSelectionScreen : MonoBehaviour
{
	public static BoothSelectionScreen instance;
	public bool fromMakerStoreBooth;
	public Animation boothMenuAnimation;
	public Transform myCamera;
	public GameObject bookOpenCloseEffect;
	public  UIScrollView scrollView;
	public SpringPanel springPanelScript;
	public BoothItemGeneration boothItemGenerationScript;
	
	bool isBackAnimationActive;
	IEnumerator showEffectEnumerator;
	void Awake()
	{
		instance = this;
		// Resetting the shared counter here, before any tile runs Start, makes tile indices begin
		// at 0 each time this screen loads.
		BoothItem.noOfItemsGenerated = 0;
		
		bookOpenCloseEffect.SetActive (false);
	}
	
	IEnumerator Start()
	{
		TTCommon.Instance.SetupCameras ();
		
		// The goal popup appears only from the third run on, and only when no other popup is on
		// the stack.
		if (Game.ShowGoalsAfterThirdRun >=3 && !MenuStack.HasPopups)
		{
			CheckForGoalPopup();
		}
		
		if (TTCommon.Instance && Game.noAdsUnlocked != 1 && Game.showInterstitialAfterReturningFromMinigame) {
			// The flag is cleared before the interstitial is shown, so it appears at most once per
			// return from a minigame.
			Game.showInterstitialAfterReturningFromMinigame = false;
			TTCommon.Instance.ShowInterstitial (TTCommon.kInterstitialKey, false);
		}
		yield return Resources.UnloadUnusedAssets ();
		System.GC.Collect ();
	}
	
	public void CheckForGoalPopup()
	{
		if(ChallengePopUp.requestedBoothType == GameType.None && !Game.isStarting)
		{
			ShowBoothStuff(false);
			GameObject _prefab = Resources.Load("Panels/Panel - Goal") as GameObject;
			if(_prefab!= null)
			{
				NGUITools.AddChild(NGUITools.GetRoot(gameObject), _prefab);
			}
		}
	}
	
	public void OnSelterexRayButtonClicked()
	{
		AudioManager.Play("buttons");
		GlobalObject.instance.MoreGames();
	}
	
	public void FreeCoinsClicked()
	{
		AudioManager.Play("buttons");
        print("show rewarded video");
		TTCommon.Instance.ShowRewardedVideo ();
	}
	
	public void CoinStoreButtonClicked()
	{
        var popup = CoinStorePopup.Show();
        if (popup != null)
        {
            // The map is hidden only when a popup was actually returned; closing that popup shows
            // the map again through this listener.
            popup.OnClose.AddListener(() => ShowBoothStuff(true));
            ShowBoothStuff( false);
        }
        
		AudioManager.Play("buttons");
	}
	
	public void MakerStoreButtonClicked()
	{
        var popup = MakerStorePopup.Show();
        if (popup != null)
        {
            popup.OnClose.AddListener(() => ShowBoothStuff(true));
            ShowBoothStuff( false);
        }
        AudioManager.Play("buttons");
	}
	
	
	public void BackButtonClicked()
	{
		// The flag blocks repeat presses until BookCloseEffect finishes. Stopping the opening
		// coroutine keeps its spring targets from overriding the closing ones.
		if (isBackAnimationActive)
			return;
		if (showEffectEnumerator != null)
			StopCoroutine (showEffectEnumerator);
		isBackAnimationActive = true;
		AudioManager.Play("buttons");
		StartCoroutine (BookCloseEffect());
		MainMenuScreenHandler.startAtBoothSelect = false;
	}
	 
    public void RefreshBooth()
    {
        for (int i = 0; i < boothItemGenerationScript.items.Count; i++)
        {
            ((GameObject)boothItemGenerationScript.items[i]).GetComponent<BoothItem>().ApplySettings();
        }
    }
    
	IEnumerator BookCloseEffect()
	{
        yield return new WaitForSeconds(0.05f);
        if (springPanelScript.enabled)
        {
            print("diabling script");
			scrollView.gameObject.SetActive (false);
            yield return new WaitForSeconds(0.05f);
        }
        bookOpenCloseEffect.SetActive (false);
        springPanelScript.strength = 8;
        springPanelScript.target = new Vector3 (-2400,0,0);
		
		springPanelScript.enabled = true;
		// A speed of -1 with normalized time 1 plays the opening clip in reverse from its last
		// frame. The wait is the clip length plus 0.1 s, after which the main screen takes over.
		boothMenuAnimation ["Take 001"].speed = -1;
		boothMenuAnimation["Take 001"].normalizedTime = 1;
		boothMenuAnimation.Play ();
		yield return new WaitForSeconds(boothMenuAnimation ["Take 001"].length + 0.1f);
		MainMenuScreenHandler.instance.EnableScreen(MainMenuScreenHandler.MainMenuScreens.MainScreen);
		isBackAnimationActive = false;
	}
	
	
	public void ShowEffect()
	{
        showEffectEnumerator = ShowEffectRoutine ();
        StartCoroutine (showEffectEnumerator);
	}
    public IEnumerator ShowEffectRoutine()
    {
		// Strength 10000 snaps the panel to -2400 at once, and the clip starts 0.1 s later. At
		// half the clip length the panel springs slowly (strength 2) back to 0 with the page
		// effect on. After one more full clip length the spring is stiffened to 10.
		springPanelScript.enabled = true;
		springPanelScript.strength = 10000;
		springPanelScript.target = new Vector3 (-2400, 0, 0);
		yield return new WaitForSeconds (0.1f);
		boothMenuAnimation["Take 001"].speed = 1;
		boothMenuAnimation.Play ();
		yield return new WaitForSeconds (boothMenuAnimation ["Take 001"].length / 2);
		springPanelScript.target = new Vector3 (0, 0, 0);
		springPanelScript.strength = 2;
		springPanelScript.enabled = true;
		bookOpenCloseEffect.SetActive (true);
		yield return new WaitForSeconds (boothMenuAnimation ["Take 001"].length);
		springPanelScript.strength = 10;
		yield return new WaitForSeconds (0.5f);
    }
	public void BuyAllButtonClicked()
	{
		AudioManager.Play("buttons");
		if(instance!=null)
			instance.fromMakerStoreBooth = true;
		InAppBridge.instance.InitiateProductPurchase("com.selterex.pizzafoodmaker.fullversion", "Booth_Select");
	}
	
	public void ShowBoothStuff(bool _show)
	{
		scrollView.gameObject.SetActive (_show);
		boothMenuAnimation.GetComponent<Renderer> ().enabled = _show;
		
	}
}
