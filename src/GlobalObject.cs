/*
 * Acts as a persistent bootstrap object that survives scene loads. It waits up to five seconds for
 * the billing library, loads the saved settings, then loads the Main Menu scene asynchronously
 * while driving a loading bar. It tracks the current scene name so each scene is timed by a pair
 * of start and end analytics events. It also runs coroutines on behalf of other code. Completed
 * purchases from the billing library, and test grants from InAppBridge, reach
 * PurchaseSuccessfulID, which maps a product ID to Game's unlock flags and saves them.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System;

public class GlobalObject : MonoBehaviour
{

    /// <summary>
    /// PurchaseSuccessfulID switches on these exact strings, so editing one changes which purchase
    /// sets which flag.
    /// </summary>
    public const string coinPack1 = "com.selterex.pizzafoodmaker.handful";
    public const string coinPack2 = "com.selterex.pizzafoodmaker.bag";
    public const string coinPack3 = "com.selterex.pizzafoodmaker.case";
    public const string coinPack4 = "com.selterex.pizzafoodmaker.pack";
    public const string coinPack5 = "com.selterex.pizzafoodmaker.chest";
    public const string coinPack6 = "com.selterex.pizzafoodmaker.vault";
    public const string buyAllMakers = "com.selterex.pizzafoodmaker.fullversion";
    public const string pizzaMaker = "com.selterex.pizzafoodmaker.pizza";
    public const string cannolliMaker = "com.selterex.pizzafoodmaker.mystery";
    public const string gelatoMaker = "com.selterex.pizzafoodmaker.gelato";
    public const string sodaMaker = "com.selterex.pizzafoodmaker.soda";
    public const string mozzarellaSticksMaker = "com.selterex.pizzafoodmaker.mozzarella";
    public const string sphaghettiMeatBallsMaker = "com.selterex.pizzafoodmaker.spaghetti.meatballs";
    public const string pizzaCatchMiniGame = "com.selterex.pizzafoodmaker.pizza.catch";
    public const string noAdvertisement = "com.selterex.pizzafoodmaker.noads";

    [HideInInspector]
    public string currentSceneName = "First Scene";
    /// <summary>
    /// Optional: SetProgress does nothing when it is unassigned.
    /// </summary>
    public UISlider loadingBar;

    private bool _inBackground;

    public static GlobalObject instance;

    public static bool showEatScreenAd = true;

    /// <summary>
    /// Returns null when no instance exists, so callers must check; the generic overload below
    /// instead always returns a wrapper.
    /// </summary>
    public static SGFCoroutine StartSGFCoroutine(IEnumerator routine)
    {
        if (instance != null)
        {
            SGFCoroutine sgfCoroutine = new SGFCoroutine(routine);
            // The wrapper's Run enumerator runs on this persistent object, so the coroutine keeps
            // going when the scene that started it unloads.
            sgfCoroutine.Coroutine = instance.StartCoroutine(sgfCoroutine.Run());
            return sgfCoroutine;
        }

        return null;
    }

    public static SGFCoroutine<T> StartSGFCoroutine<T>(IEnumerator routine)
    {
        SGFCoroutine<T> sgfCoroutine = new SGFCoroutine<T>(routine);
        // Without an instance the wrapper is still returned, but its Coroutine stays unset and Run
        // is never started.
        if (instance )
        {
            sgfCoroutine.Coroutine = instance.StartCoroutine(sgfCoroutine.Run());
        }
        return sgfCoroutine;
    }

    void Awake()
    {
        // The first instance claims the static slot; a later copy still persists across loads but
        // is not referenced by it.
        if (instance == null)
        {
            instance = this;
        }
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        Debug.Log("GlobalObject OnStart");
        // Opens a timed event for the starting scene; OnLevelWasLoaded and LoadMainMenu close it
        // with the same key.
        TTCommon.LogEvent("scene_" + currentSceneName + "_duration", true);
        StartCoroutine(AutoLoadMainMenu());
    }

    IEnumerator AutoLoadMainMenu()
    {
        if (!Unibiller.Initialised)
        {
            // Waits at most five seconds of real time, unaffected by timeScale, then continues
            // even if billing never initialises.
            float maxTime = Time.realtimeSinceStartup + 5;
            while (Time.realtimeSinceStartup <= maxTime)
            {
                if (Unibiller.Initialised)
                {
                    break;
                }
                // Rises from 0 to 0.05 over the 5 seconds of the wait.
                SetProgress(0.05f * (Time.realtimeSinceStartup - maxTime + 5)/ 5);
                yield return null;
            }
        }

        // Settings are loaded after the billing wait and before the menu scene loads, so the menu
        // sees the saved flags.
        Game.LoadGameSettings();

        StartCoroutine(LoadMainMenu());
    }

    void OnLevelWasLoaded(int level)
    {
        // Only an actual change of scene name closes the previous timed event and opens a new one;
        // reloading the same scene keeps its timer running.
        if (currentSceneName != Application.loadedLevelName)
        {
            TTCommon.EndLogEvent("scene_" + currentSceneName + "_duration");
            currentSceneName = Application.loadedLevelName;
            TTCommon.LogEvent("scene_" + currentSceneName + "_duration", true);
        }
    }

    IEnumerator LoadMainMenu()
    {
        AsyncOperation loadGameLevel = Application.LoadLevelAsync("Main Menu");

        // Load progress fills the last 77% of the bar, starting from 0.23: progress 0.5 shows 0.23
        // + 0.5 × 0.77 = 0.615.
        float levelPercentage = 0.77f;

        while (!loadGameLevel.isDone)
        {
            SetProgress((1 - levelPercentage) + loadGameLevel.progress * levelPercentage);
            yield return null;
        }

        // Two more frames pass before the scene timer is reset, cameras are set up and unused
        // assets are freed.
        yield return null;
        yield return null;

        TTCommon.EndLogEvent("scene_" + currentSceneName + "_duration");
        currentSceneName = "Main Menu";
        TTCommon.LogEvent("scene_" + currentSceneName + "_duration", true);

        TTCommon.Instance.SetupCameras();

        // Frees assets that are no longer referenced and forces a managed garbage collection once
        // the menu has loaded.
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    private void SetProgress(float progress)
    {
        if (loadingBar != null)
        {
            loadingBar.value = progress;
        }
    }

    /// <summary>
    /// Only pausing logs an event, tagged with the current scene; resuming logs nothing.
    /// </summary>
    void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            TTCommon.LogEvent("Closed_App", false, "Scene_Name", currentSceneName);
        }
    }
    
    public void MoreGames()
    {
        TTCommon.Instance.ShowAppShelf(TTCommon.kMoreAppsKey);
    }

    void OnEnable()
    {
        // Subscriptions follow the enabled state, so while this object is disabled it receives no
        // purchase events.
        Unibiller.onPurchaseCompleteEvent += HandlePurchaseCompleteEvent;
        Unibiller.onPurchaseFailed += HandleonPurchaseFailed;
    }

    void OnDisable()
    {
        Unibiller.onPurchaseCompleteEvent -= HandlePurchaseCompleteEvent;
        Unibiller.onPurchaseFailed -= HandleonPurchaseFailed;
    }

    void HandleonPurchaseFailed(Unibill.PurchaseFailedEvent obj)
    {
        if (obj.Reason == Unibill.PurchaseFailureReason.UserCancelled)
        {
            TTCommon.LogEvent("Failed_Purchase", false, "Failed_Reason", "Cancelled");
        }
        else
        {
            // Failures other than a cancel are split by whether the item is still available to
            // purchase; an unavailable item logs as an invalid product ID.
            TTCommon.LogEvent("Failed_Purchase", false, "Failed_Reason", obj.PurchasedItem.AvailableToPurchase ? "Unknown" : "Invalid Product ID");
        }
    }

    void HandlePurchaseCompleteEvent(Unibill.PurchaseEvent purchaseEvent)
    {
        // An event without an item is dropped before any flag changes.
        if (purchaseEvent.PurchasedItem == null) return;

        PurchaseSuccessfulID(purchaseEvent.PurchasedItem.Id);
    }

    public void PurchaseSuccessfulID(string productIdentifier)
    {
        switch (productIdentifier)
        {
            case mozzarellaSticksMaker:
                Game.mozarellaSticksMakerUnlocked = 1;            
                break;
            case cannolliMaker:
                Game.cannoliMakerUnlocked = 1;
                break;
            case gelatoMaker:
                Game.gelatoMakerUnlocked = 1;
                break;
            case sphaghettiMeatBallsMaker:
                Game.spaghettiAndMeatBallsMakerUnlocked = 1;
                break;
            case sodaMaker:
                Game.sodaMachineMakerUnlocked = 1;
                break;
            case pizzaMaker:
                Game.pizzaMakerUnlocked = 1;
                break;
            case pizzaCatchMiniGame:
                Game.pizzaCatchUnlocked = 1;
                break;
            case buyAllMakers:
                // The bundle also sets every single flag, so code that tests one flag, such as
                // pizzaCatchUnlocked, which isPurchased does not check, sees it as bought.
                Game.allUnlocked = 1;
                Game.gelatoMakerUnlocked = 1;
                Game.sodaMachineMakerUnlocked = 1;
                Game.cannoliMakerUnlocked = 1;
                Game.spaghettiAndMeatBallsMakerUnlocked = 1;
                Game.mozarellaSticksMakerUnlocked = 1;
                Game.pizzaMakerUnlocked = 1;
                Game.pizzaCatchUnlocked = 1;
                Game.noAdsUnlocked = 1;
                Game.allUnlocked = 1;

                // Hides the buy buttons on whichever of the two screens exists at this moment.
                if (MainScreen.instance)
                {
                    MainScreen.instance.buyAllButton.SetActive(false);
                    MainScreen.instance.makerStoreButton.SetActive(false);
                }
                if (GamePlayCommonGUI.instance)
                {
                    GamePlayCommonGUI.instance.buyAllButton.SetActive(false);
                    GamePlayCommonGUI.instance.SetAnchors();
                }

                break;
            case noAdvertisement:
                Game.noAdsUnlocked = 1;
                break;
		}
        // Runs after every product, not only no-ads, so banners are hidden whenever the flag is
        // set.
        if (Game.noAdsUnlocked == 1)
        {
            TTCommon.Instance.HideBannerAds();
        }
        if (BoothSelectionScreen.instance && MainScreen.instance != null)
        {
            BoothSelectionScreen.instance.RefreshBooth();
        }

        // Saves after any ID; an unknown ID changes no flag but still saves and primes the rating
        // popup.
        Game.SaveGameSettings();

        RateUsPopup.Prime();
    }
}
