/*
 * Keeps a persistent singleton that sets up the PSDK ad and analytics service, subscribes handlers
 * to its events and to purchase events, and decides when interstitials, banners, rewarded videos
 * and the app shelf appear. Analytics calls are queued as coroutines on Instance that wait each
 * frame until the analytics service exists. Two flags, _isBannerShown and _isInterstitialShown,
 * are set both by the show and hide methods and by the event handlers. Every change of the banner
 * flag resizes the cameras so the game view leaves room for the banner. When an interstitial or
 * rewarded video closes, or an interstitial fails to show, ShowBannerAds is called again.
 */
using UnityEngine;
using System.Collections;
using TabTale.Plugins.PSDK;
using System;
using System.Collections.Generic;
using System.Linq;


[RequireComponent(typeof(AudioSource))]
public class TTCommon : MonoBehaviour
{

	// locations reference string used in code

	// Interstitial:
	public const string kSessionStartKey = "sessionStart"; 
	// on Session Start show a full screen interstitial (after PSDK is initialized)
	
	public const string kInterstitialKey = "sceneTransitions"; 
	
	// AppShelf:
	public const string kMoreAppsKey = "moreApps"; 
	//AppShelf button – clicked

	public const string kHasPurchasedAdsRemoval = "hasPurchasedAdsRemoval";

	private const double minAdDelay = 30.0;

	/// <summary>
	/// Set in Awake, so the last TTCommon to wake wins; the static coroutine helpers depend on it.
	/// </summary>
	public static TTCommon Instance;

	//  PSDK Ads State
	DateTime lastAdDateTime;
	
	// private flags
	private bool _isPSDKInitialized = false;
	private bool _isInterstitialShown = false;
	private bool _isBannerShown = false;
	
	public bool IsPSDKInitialized{get{return _isPSDKInitialized;}}
	public bool IsInterstitialShown{get{return _isInterstitialShown;}}
	public bool IsBannerShown {get{return _isBannerShown;}}

    /// <summary>
    /// Logs an event with the given key/value pairs.
    /// </summary>
    /// <param name="eventName">Event name.</param>
	public static void LogEvent(string eventName, bool isTimed, params string[] keyValuePairs)
	{
		Dictionary<string, string> eventParams = new Dictionary<string, string>();
		
		for (int i = 0; i < keyValuePairs.Length; i += 2) {
			eventParams.Add(keyValuePairs[i], keyValuePairs[i + 1]);
		}

		StartSGFCoroutine(LogEventRoutine(eventName, eventParams, isTimed));
	}

	private static IEnumerator LogEventRoutine(string eventName, Dictionary<string, string> eventParams, bool isTimed)
	{
		// Polls once per frame with no timeout, so the event waits for as long as the service is
		// null.
		while (PSDKMgr.Instance.GetAnalyticsService() == null) 
		{
			yield return null;
		}

        Debug.Log ("<color=white>Logging event = "+eventName+"</color>");
		PSDKMgr.Instance.GetAnalyticsService().LogEvent (eventName, eventParams, isTimed);
	}

    /// <summary>
    /// Ends the log event.
    /// </summary>
    /// <param name="eventName">the Event Name.</param>
	public static void EndLogEvent(string eventName, params string[] keyValuePairs)
	{
		Dictionary<string, string> eventParams = new Dictionary<string, string>();
		
		for (int i = 0; i < keyValuePairs.Length; i += 2) {
			eventParams.Add(keyValuePairs[i], keyValuePairs[i + 1]);
		}

		StartSGFCoroutine(EndLogEventRoutine(eventName, eventParams));
	}

	private static IEnumerator EndLogEventRoutine(string eventName, Dictionary<string, string> eventParams)
	{
		while (PSDKMgr.Instance.GetAnalyticsService() == null)
		{
			yield return null;
		}

        Debug.Log ("<color=white>End logging event = "+eventName+"</color>");
		PSDKMgr.Instance.GetAnalyticsService().EndLogEvent (eventName, eventParams);
	}

	/// <summary>
	/// Wraps the routine and runs its Run on Instance, so it survives scene loads with that object;
	/// the Unity handle is stored on the wrapper. Returns null and runs nothing when Instance is
	/// missing.
	/// </summary>
	public static SGFCoroutine StartSGFCoroutine( IEnumerator routine )
	{
		if(Instance != null) 
		{
			SGFCoroutine a_coroutine = new SGFCoroutine( routine ) ;
			a_coroutine.Coroutine = Instance.StartCoroutine( a_coroutine.Run() ); 
			return a_coroutine ;
		}
		
		return null ;
	}

	/// <summary>
	/// Generic form of the wrapper, started on Instance the same way.
	/// </summary>
	public static SGFCoroutine<T> StartSGFCoroutine<T>( IEnumerator routine )
	{
		
		SGFCoroutine<T> a_coroutine = new SGFCoroutine<T>( routine ) ;
		a_coroutine.Coroutine = Instance.StartCoroutine( a_coroutine.Run() ); 
		return a_coroutine ;
	}

	// Use this for initialization
	void Awake ()
	{
		// Set first so that the static helpers and the Instance.ShowInterstitial call in PSDKReady
		// find this object.
		Instance = this;

		print("The TTCommon script" + name + " instance = " + Instance);

		// Kept across scene loads so the subscriptions and coroutines here stay alive.
		DontDestroyOnLoad (this.gameObject);

		Application.targetFrameRate = 60;

		// Handlers are attached before Setup, so events raised from setup onward reach them.
		RegisterPsdkDelegates ();
		if(PSDKMgr.Instance.Setup())
		{
		}
	}

	void Start () {
		// The purchase handlers were attached in Awake, before billing starts here.
		Unibiller.Initialise(null);
	}

	void RegisterPsdkDelegates ()
	{

		// Ad Events
		PsdkEventSystem.Instance.onPsdkReady += PSDKReady;

		// Life Cycle Events
		PsdkEventSystem.Instance.onResumeEvent += PSDKResumeEvent;

		// App Shelf Events
		PsdkEventSystem.Instance.onPlaySoundEvent += HandleAppShelfPlaySound;
		PsdkEventSystem.Instance.onStartAnimationEndedEvent += HandleAppShelfStartAnimationEnded;

		// Interstitial Events
		PsdkEventSystem.Instance.onShownEvent += HandleShownEvent;
		PsdkEventSystem.Instance.onShownFailedEvent += HandleShownFailedEvent;
		PsdkEventSystem.Instance.onClosedEvent += HandleClosedEvent;

		// Location Events
		PsdkEventSystem.Instance.onConfigurationLoadedEvent += HandleConfigurationLoaded;
		PsdkEventSystem.Instance.onLocationFailedEvent += HandleLocationFailed;
		PsdkEventSystem.Instance.onLocationLoadedEvent += HandleLocationLoaded;

		// Rewarded Video Ads Events
		PsdkEventSystem.Instance.onRewardedAdWillShowEvent += HandleRewardedVideoAdWillShow;
		PsdkEventSystem.Instance.onRewardedAdDidClosedWithResultEvent += HandleRewardedVideoAdDidClose;

		PsdkEventSystem.Instance.onRewardedAdIsNotReadyEvent += HandleRewardedVideoAdIsNotReady;
		PsdkEventSystem.Instance.onRewardedAdIsReadyEvent += HandleRewardedVideoAdIsReady;

		// Banner Events
		PsdkEventSystem.Instance.onBannerShownEvent += HandleBannerShownEvent;
		PsdkEventSystem.Instance.onBannerFailedEvent += HandleBannerFailedEvent;
		PsdkEventSystem.Instance.onBannerConfigurationUpdateEvent += HandleBannerConfigurationUpdateEvent;
		PsdkEventSystem.Instance.onBannerHiddenEvent += HandleonBannerHiddenEvent;
		PsdkEventSystem.Instance.onBannerCloseEvent += HandleonBannerCloseEvent;

		// Music Events
		PsdkEventSystem.Instance.pauseGameMusicEvent += pauseMusic;

		// Unibiller Events

		Unibiller.onPurchaseFailed += HandleonPurchaseFailed;
		Unibiller.onPurchaseCompleteEvent += HandlePurchaseCompleteEvent;
	}

	void OnEnable() {
	}

	/// <summary>
	/// Purchase handlers are removed before the null check, so they go even if the PSDK event
	/// system is already gone.
	/// </summary>
	void OnDisable() {
		Unibiller.onPurchaseFailed -= HandleonPurchaseFailed;
		Unibiller.onPurchaseCompleteEvent -= HandlePurchaseCompleteEvent;

		if (PsdkEventSystem.Instance == null)
			return;

		// Ad Events
		PsdkEventSystem.Instance.onPsdkReady -= PSDKReady;
		
		// Life Cycle Events
		PsdkEventSystem.Instance.onResumeEvent -= PSDKResumeEvent;
		
		// App Shelf Events
		PsdkEventSystem.Instance.onPlaySoundEvent -= HandleAppShelfPlaySound;
		PsdkEventSystem.Instance.onStartAnimationEndedEvent -= HandleAppShelfStartAnimationEnded;
		
		// Interstitial Events
		PsdkEventSystem.Instance.onShownEvent -= HandleShownEvent;
		PsdkEventSystem.Instance.onShownFailedEvent -= HandleShownFailedEvent;
		PsdkEventSystem.Instance.onClosedEvent -= HandleClosedEvent;
		
		// Location Events
		PsdkEventSystem.Instance.onConfigurationLoadedEvent -= HandleConfigurationLoaded;
		PsdkEventSystem.Instance.onLocationFailedEvent -= HandleLocationFailed;
		PsdkEventSystem.Instance.onLocationLoadedEvent -= HandleLocationLoaded;
		
		// Rewarded Video Ads Events
		PsdkEventSystem.Instance.onRewardedAdWillShowEvent -= HandleRewardedVideoAdWillShow;
		PsdkEventSystem.Instance.onRewardedAdDidClosedWithResultEvent -= HandleRewardedVideoAdDidClose;
		
		PsdkEventSystem.Instance.onRewardedAdIsNotReadyEvent -= HandleRewardedVideoAdIsNotReady;
		PsdkEventSystem.Instance.onRewardedAdIsReadyEvent -= HandleRewardedVideoAdIsReady;
		
		// Banner Events
		PsdkEventSystem.Instance.onBannerShownEvent -= HandleBannerShownEvent;
		PsdkEventSystem.Instance.onBannerFailedEvent -= HandleBannerFailedEvent;
		PsdkEventSystem.Instance.onBannerConfigurationUpdateEvent -= HandleBannerConfigurationUpdateEvent;
		PsdkEventSystem.Instance.onBannerHiddenEvent -= HandleonBannerHiddenEvent;
		PsdkEventSystem.Instance.onBannerCloseEvent -= HandleonBannerCloseEvent;

		// Music Events
		PsdkEventSystem.Instance.pauseGameMusicEvent -= pauseMusic;
	}

	public void DebugLog(string info) {
		if (Debug.isDebugBuild) {
			Debug.Log (info);
		}
	}

	public void SetupCameras() {
		float bannerPercent = 0.09f;
		float bannerHeight = PSDKMgr.Instance.GetBannersService().GetAdHeight();
		// The banner height is scaled by DPI over 160, clamped to the range 1 to 2, and the
		// initial 0.09 is replaced. Example: 320 dpi gives scale 2, and a 50 high banner on a 1000
		// pixel screen gives 0.1. The view rect then starts at y 0.1 with height 0.9, leaving the
		// bottom tenth to the banner.
		float bannerScale = Mathf.Clamp(Screen.dpi / 160, 1f, 2f);
		bannerPercent = (bannerHeight * bannerScale) / (float)Screen.height;

		Debug.Log ("ScreenDPI:  " + Screen.dpi 
            + " BannerScale: " + bannerScale 
            + " Banner Height: " + bannerHeight 
            + " Screen Height: " + Screen.height 
            + " Banner Percent:  " + bannerPercent);
		Rect viewNoBanner = new Rect(0, 0, 1, 1);
		Rect viewWithBanner = new Rect(0, bannerPercent, 1, 1-bannerPercent);


		// Only the cameras present now are resized; those tagged DoNotResize keep their rect.
		Camera[] cameras = GameObject.FindObjectsOfType<Camera>();
		foreach(Camera cam in cameras) {
			if (cam.tag != "DoNotResize") {
				cam.rect = _isBannerShown ? viewWithBanner : viewNoBanner;
			}
		}
	}
	


	// You must use this method to show video ads from reward video 
	public void ShowRewardedVideo()
	{
		IPsdkRewardedAds rewardService = PSDKMgr.Instance.GetRewardedAdsService();

		// Logs Available_Clicks when an ad was started and Unavailable_Clicks otherwise, each with
		// RV keyed to the current scene name.
		if(rewardService != null && rewardService.IsAdReady())
		{
			rewardService.ShowAd();
			LogEvent("Available_Clicks", false, new string[]{"RV", GlobalObject.instance.currentSceneName});
		}
		else
		{
			LogEvent("Unavailable_Clicks", false, new string[]{"RV", GlobalObject.instance.currentSceneName});
		}
	}

	public bool ShowInterstitial (string location = kInterstitialKey, bool force = false) {
		// With ads removal bought, only the session-start location may still show.
		if(location != kSessionStartKey && Game.noAdsUnlocked == 1) {
			PsdkUtils.NativeLog("TTCommon.cs: player has purchased ads removal so block all non-start ads");
			return false;
		}
		else {
			PsdkUtils.NativeLog("TTCommon.cs: player has not purchased ads removal");
		}

		// The location is reported before any readiness check, so it is recorded even when nothing
		// shows.
		PSDKMgr.Instance.GetLocationManagerService().ReportLocation (location);

		// Sanity Check  - Sessionstart has not loaded.
		if(location == kSessionStartKey && PSDKMgr.Instance.GetLocationManagerService().IsLocationReady(location) == false)
		{
			PsdkUtils.NativeLog("TTCommon.cs: sessionStart location not ready !");
			return false;
		}

		// The banner is hidden only when something is ready to cover the screen, so it stays up
		// otherwise.
		if (PSDKMgr.Instance.GetLocationManagerService().IsLocationReady (location)) {
			HideBannerAds();
		}

		long attributes = PSDKMgr.Instance.GetLocationManagerService ().Show (location);
		// Show returns 0 when nothing will appear, and any other value counts as shown. On failure
		// the banner comes back and false is returned.
		if (attributes != 0) 
		{
			lastAdDateTime = DateTime.Now;
			PsdkUtils.NativeLog("TTCommon.cs: showing location " + location);
			return true;
		} 
		else 
		{
			// willn't show

			PsdkUtils.NativeLog("TTCommon.cs: failed in showing location " + location);
			ShowBannerAds ();
			return false;
		}
	}
	
	public void ShowBannerAds()
	{
		// This method shows nothing after ads removal was bought.
		if(Game.noAdsUnlocked == 1) {
			return;
		}

		IPsdkBanners bannerService = PSDKMgr.Instance.GetBannersService();

		// Show is called only while the flag is false, and the flag is set only if Show reports
		// success, so repeated calls do nothing once the banner is up.
		if(_isBannerShown == false && bannerService != null && bannerService.Show())
		{
			_isBannerShown = true;
			SetupCameras();
		}
	}
	
	public void HideBannerAds()
	{
		IPsdkBanners bannerService = PSDKMgr.Instance.GetBannersService();
		
		// Hides only when both the flag and the service agree a banner is up; otherwise the flag
		// is left as it is.
		if(_isBannerShown && bannerService != null && bannerService.IsActive())
		{
			PSDKMgr.Instance.GetBannersService().Hide();
			_isBannerShown = false;
            SetupCameras();
        }
	}
    
	public void ShowAppShelf(string location = kMoreAppsKey)
	{
		IPsdkLocationManagerService locationService = PSDKMgr.Instance.GetLocationManagerService();
		locationService.ReportLocation(location);
		// The shelf opens only if its location is ready; otherwise nothing shows and the banner
		// stays.
		if(locationService.IsLocationReady(location))
		{
			locationService.Show(location);	
			LogEvent("More_Apps", false, new string[]{"Clicked_From_Scene", GlobalObject.instance.currentSceneName});

			// Hide Banner Ads
			HideBannerAds();
		}
	}

	public void CloseAppShelf()
	{


	}


    public void pauseMusic(bool pause) {
        Debug.Log("pauseMusic:" + pause);

		// Shares the Audio Status key with the audio toggle. On resume the saved 0 or 1 becomes
		// the volume, so a player who muted stays muted; with no saved value the volume is 1.
		int audioStateObtained = PlayerPrefs.GetInt ("Audio Status", 1);

        if (pause)
			AudioListener.volume = 0;
        else 
			AudioListener.volume = (PlayerPrefs.HasKey("Audio Status") ? (float)audioStateObtained : 1);
    }


	#region PSDK Event Handlers

	void PSDKReady ()
	{
		// The flag is set once, but the session-start attempt below runs on every ready event.
		if (_isPSDKInitialized == false) 
		{
			DebugLog ("PSDK is Ready");
			_isPSDKInitialized = true;
		}

		// "on Session Start show a full screen interstitial (after PSDK is initialized)
		if( ! Instance.ShowInterstitial (kSessionStartKey, false) ) // if no interstitial was shown ==> add banner ads 
		{
			// Reached when session start was blocked, not ready or not shown. On a plain Show
			// failure, ShowInterstitial already asked for the banner, and this second call does
			// nothing if the banner is already up.
			ShowBannerAds();
		}

		// DUMMY CODE
		// This dummy analytics is just to mark in the console that appsflyer is connected
		if(Debug.isDebugBuild)
		{
			DummyReportPurchase();
		}
	}

	void DummyReportPurchase()
	{
		// DUMMY CODE
		// This dummy analytics is just to mark in the console that appsflyer is connected
		if(PSDKMgr.Instance.GetAnalyticsService () == null)
		{
			return;
		}
		Debug.LogWarning("The following is a dummy report purchase, its only for testing !!");
		PSDKMgr.Instance.GetAnalyticsService ().ReportPurchase ("55", "USD", "com.tordevo.crazydessert_product_id");
	}

	void PSDKResumeEvent(AppLifeCycleResumeState rs)
	{
		DebugLog("TTCOmmon PSDK resumed with state: " + rs);
		// Tells the PSDK the app is ready on every resume; neither resume state needs anything
		// further.
		PSDKMgr.Instance.AppIsReady();
		switch(rs)
		{
		case AppLifeCycleResumeState.ALCRS_NEW_SESSION:
			break;
		case AppLifeCycleResumeState.ALCRS_RESTART_APP:
			break;
		}
	}

	
	void HandleShownEvent (string location, long attributes)
	{
		DebugLog ("Handle Shown Event for location");
		// Set only here and by the rewarded-video handler, not by ShowInterstitial.
		_isInterstitialShown = true;
	}

	
	void HandleShownFailedEvent (string location, long attributes)
	{
		DebugLog ("Handle Shown Failed Event for location");
		
		// Nothing is on screen after a failure.
		_isInterstitialShown = false;
		
		ShowBannerAds();
	}


	void HandleClosedEvent (string location, long attributes)
	{
		DebugLog ("Handle Closed Event for location");
		
		// Set IsInterstitialShown flag
		this._isInterstitialShown = false;

		ShowBannerAds ();
	}

	void HandleConfigurationLoaded ()
	{
		DebugLog ("Handle Configuration Loaded");
	}

	void HandleLocationFailed (string location, string psdkError)
	{
		DebugLog ("Handle Location Failed.  Location: " + location + " psdkError: " + psdkError);
	}

	void HandleLocationLoaded (string location, long attributes)
	{
		DebugLog ("Handle Location Loaded.  Location: " + location);

		// of location is of the interstitial session start (not banner or other like rewarded video, etc)
			if(location == kSessionStartKey)
			{
				// Besides the attempt in PSDKReady, a loaded session-start location starts its own
				// show attempt.
				StartCoroutine(ShowSessionStartRoutine());
			}

		// Records in PlayerPrefs that the app shelf location has loaded.
		if (location == kMoreAppsKey)
			PlayerPrefs.SetInt("FirstTimeMoreGames", 1);
		
	}

	IEnumerator ShowSessionStartRoutine()
	{
		// make sure not trying to show until next frame.  Wait for the first frame to draw, so a blank
		// screen is avoided
		while(Application.loadedLevel == 0)
		  {
		      // Application.loadedLevel is the index of the loaded scene, so this waits until a
		      // scene other than index 0 is loaded.
		      yield return null;
		  }
		ShowInterstitial (kSessionStartKey, false);
	}

	
	void HandleRewardedVideoAdIsReady ()
	{
		DebugLog ("Handle Rewarded Video Ad Is Ready");

        Debug.Log("Handle Rewarded Video Ad Is Ready");
    }

	void HandleRewardedVideoAdIsNotReady ()
	{
		DebugLog ("Handle Rewarded Video Ad Is Not Ready");

        Debug.Log("Handle Rewarded Video Ad Is Not Ready");
    }


	void HandleRewardedVideoAdWillShow ()
	{
        DebugLog ("Handle Rewarded Video Ad Will Show");

        Debug.Log("Handle Rewarded Video Ad Will Show");

        // Rewarded videos share the interstitial flag, so IsInterstitialShown is true for either.
        _isInterstitialShown = true;

        HideBannerAds();
    }

	void HandleRewardedVideoAdDidClose (bool rewarded)
	{
		DebugLog ("Handle Rewarded Video Ad Did Close");
		
		// Video_Completed is logged only when the reward was granted; a close without reward just
		// restores the banner.
		if (rewarded) {
			LogEvent("Video_Completed", false, new string[]{"RV", GlobalObject.instance.currentSceneName});
		}




		// Set IsInterstitialShown flag showed flag
		this._isInterstitialShown = false;

			ShowBannerAds();
	}

	void HandleBannerConfigurationUpdateEvent()
	{
		DebugLog ("Handle Banner Configuration Update Event.");
	}

	void HandleBannerFailedEvent ()
	{
		DebugLog( "Handle Banner Failed Event.");
	}

	void HandleBannerShownEvent ()
	{
		DebugLog ("Handle Banner Shown Event");

		PsdkUtils.NativeLog("TTCommon.cs: Handle Banner Shown Event");

		// Set Shown Banner Flag to true;
		this._isBannerShown = true;
        // The flag also follows this PSDK event, so the cameras are resized whichever path showed
        // the banner.
        SetupCameras();
    }

	void HandleonBannerHiddenEvent()
	{
		DebugLog ("Handle Banner Hidden Event");
		this._isBannerShown = false;
        SetupCameras();
    }


	void HandleonBannerCloseEvent(){
		DebugLog("Handle Banner Closed Event");
	}

	void HandleAppShelfPlaySound (AudioClip ac)
	{
		DebugLog ("Handle App Shelf Play Sound");

		// Uses the AudioSource guaranteed by RequireComponent; the new clip replaces whatever that
		// source held.
		GetComponent<AudioSource>().clip = ac;
		GetComponent<AudioSource>().Play();

	}


	void HandleAppShelfStartAnimationEnded ()
	{
		DebugLog("Handle App Shelf Start Animation Ended");

		// frees up the playhradware being taken by the clip
		GetComponent<AudioSource>().Stop();


	}

	void HandleonPurchaseFailed (Unibill.PurchaseFailedEvent obj)
	{
		DebugLog ("Handle Purchase Failed");
	}

	void HandlePurchaseCompleteEvent (Unibill.PurchaseEvent purchaseEvent)
	{
		DebugLog ("Handle Purchase Complete Event");
		PurchasableItem itemBought = purchaseEvent.PurchasedItem;


		if (itemBought != null) {
			IPsdkAppsFlyer appsFlyer = PSDKMgr.Instance.GetAppsFlyerService ();

			if (appsFlyer != null) {
				// Any exception in price parsing or reporting is logged instead of leaving the
				// purchase handler.
				try {
					string localizedPriceString = itemBought.localizedPriceString;
					// A last ',' with no '.' after it and not three digits after it is a decimal comma:
					// "2,99 €" becomes "2.99". Then keeps only digits and '.': "$1,234.99" becomes "1234.99".
					int comma = localizedPriceString.LastIndexOf(',');
					// Example: "1.234,56 €" has its last ',' after the last '.' with two digits
					// after it, so it becomes "1234.56 €" and then "1234.56". By contrast, "1,234"
					// has three digits after the comma, so the comma is only dropped, giving
					// "1234".
					if (comma > localizedPriceString.LastIndexOf('.') && localizedPriceString.Skip(comma + 1).TakeWhile(Char.IsDigit).Count() != 3)
						localizedPriceString = localizedPriceString.Substring(0, comma).Replace(".", "") + "." + localizedPriceString.Substring(comma + 1);
					string filteredCurrencyString = new string(localizedPriceString.Where(c => Char.IsDigit(c) || c == '.').ToArray());
					
					// Reports the cleaned number with the store's ISO currency code.
					appsFlyer.ReportPurchase (filteredCurrencyString, itemBought.isoCurrencySymbol);
					DebugLog("AppsFlyer::ReportPurchase " + filteredCurrencyString + " " + itemBought.isoCurrencySymbol);

				} catch (System.Exception e) {
					Debug.LogException (e);
				}
			}
		}
	}

	#endregion
}
