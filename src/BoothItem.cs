/*
 * Drives one tile on the booth map. On Start it claims the next index from a shared static counter
 * and maps Variables.boothSelect at that index to a GameType. From that type, the unlock flags and
 * the current challenge it sets the sprite, lock, mystery and confetti state. A click does one of
 * three things: starts an in-app purchase for a locked booth, opens a store popup through
 * BoothSelectionScreen, or loads the scene named after the booth type. Completed purchases make
 * BoothSelectionScreen run ApplySettings again on every tile.
 */
using UnityEngine;
using TabTale.Plugins.PSDK;
using System;

public class BoothItem : MonoBehaviour
{
    /// <summary>
    /// Shared by all tiles. BoothSelectionScreen.Awake sets it back to 0, so each freshly loaded
    /// map hands out indices 0, 1, 2 and so on, in the order the tiles run Start.
    /// </summary>
    public static int noOfItemsGenerated=0;
    public GameType gameType; 
    public int itemIndex;
    public int BoothIndexReference;
    public UISprite imageSprite;
    public UISprite lockSprite;
    public GameObject mysteryQuestionMark;
    public GameObject confetti;
    bool isLocked;
    bool isMystery;
    void Start () {
        // The index must be assigned before ApplySettings, because it selects which entry of
        // Variables.boothSelect this tile shows.
        itemIndex = noOfItemsGenerated;
        noOfItemsGenerated ++;
        ApplySettings();
    }

    void OnEnable()
    {
        // Every enabled tile subscribes, so one completed purchase reaches
        // HandlePurchaseCompleteEvent once per enabled tile. OnDisable removes the handler, so
        // inactive or destroyed tiles are not called.
        Unibiller.onPurchaseCompleteEvent += HandlePurchaseCompleteEvent;
    }

    void OnDisable()
    {
        Unibiller.onPurchaseCompleteEvent -= HandlePurchaseCompleteEvent;
    }
    /// <summary>
    /// Runs from Start and again from every RefreshBooth, so it first resets the lock, mystery and
    /// confetti state and then derives it afresh from the current flags.
    /// </summary>
    public void ApplySettings()
    {
        lockSprite.gameObject.SetActive (false);
        isLocked = false;
        isMystery = false;
        mysteryQuestionMark.SetActive(false);
        confetti.SetActive(false);
        BoothIndexReference = Variables.boothSelect[itemIndex];
        gameType = (GameType)BoothIndexReference;
        // For example, item 7 showing PizzaMaker is named 007_PizzaMaker; the three-digit padding
        // keeps names in item order up to 999.
        gameObject.name = itemIndex.ToString("000")+"_"+ gameType.ToString();

        // Only these four booths can be locked, and only the cannoli booth also shows the mystery
        // picture and question mark while locked.
        if (gameType == GameType.CannoliMaker && Game.cannoliMakerUnlocked == 0)
        {
            lockSprite.gameObject.SetActive(true);
            mysteryQuestionMark.SetActive(true);
            isLocked = true;
            isMystery = true;
        }
        if (gameType == GameType.MozarellaSticksMaker && Game.mozarellaSticksMakerUnlocked == 0)
        {
            lockSprite.gameObject.SetActive(true);
            isLocked = true;
        }
        if (gameType == GameType.GelatoMaker && Game.gelatoMakerUnlocked == 0)
        {
            lockSprite.gameObject.SetActive(true);
            isLocked = true;
        }
        if (gameType == GameType.PizzaCatch && Game.pizzaCatchUnlocked == 0)
        {
            lockSprite.gameObject.SetActive(true);
            isLocked = true;
        }

        switch (gameType)
        {
            case GameType.PizzaMaker:
                imageSprite.spriteName = "PizzaBooth";
                break;
            case GameType.MozarellaSticksMaker:
                imageSprite.spriteName = "MozzarrellaSticksBooth";
                break;
            case GameType.GelatoMaker:
                imageSprite.spriteName = "GelatoBooth";
                break;
            case GameType.SpaghettiAndMeatBallsMaker:
                imageSprite.spriteName = "SpaghettiBooth";
                break;
            case GameType.SodaMachineMaker:
                imageSprite.spriteName = "SodaMachineBooth";
                break;
            // The mystery sprite depends on isMystery, which the lock checks above set, so this
            // switch has to stay after them.
            case GameType.CannoliMaker:
                if (isMystery)
                    imageSprite.spriteName = "Booth_MysteryBooth";
                else
                {
                    imageSprite.spriteName = "CannoliBooth";
                    mysteryQuestionMark.SetActive(false);
                }
                break;
            case GameType.PizzaCatch:
                imageSprite.spriteName = "PizzaBoy";
                break;
			case GameType.SkeeBall:
        		imageSprite.spriteName = "SkeeBallBooth";
				break;
			case GameType.DownAClown:
				imageSprite.spriteName = "DownAClownBooth";
				break;
			case GameType.DartThrow:
				imageSprite.spriteName = "DartThrowBooth";
				break;
			case GameType.FreeCoinBooth:
        		imageSprite.spriteName = "Booth_Video";
				// The check stops repeated ApplySettings calls from stacking extra FreeCoinsButton
				// components.
				if (GetComponent<FreeCoinsButton>() == null) gameObject.AddComponent<FreeCoinsButton>();
				break;
			case GameType.MakerStoreBooth:
				imageSprite.spriteName = "Booth_Store";
                    break;
			case GameType.CoinStoreBooth:
				imageSprite.spriteName = "Coin_Booth";
                    break;
        }


        // Highlights the booth the current challenge asks for by turning on the confetti and
        // moving the image under the confetti object.
        if (gameType == ChallengePopUp.requestedBoothType)
        {
            confetti.SetActive(true);
            imageSprite.transform.parent = confetti.transform;
        }
        imageSprite.MakePixelPerfect();
        
        gameObject.SetActive (true);
        // The store booth is hidden once Game.IsEverythingPurchased returns true.
        if (gameType == GameType.MakerStoreBooth)
        {
            if (Game.IsEverythingPurchased())
                gameObject.SetActive(false);
        }

    }
    public void ItemClicked()
    {
            TTCommon.LogEvent("Map", false, "Clicks", gameType.ToString());
        AudioManager.Play("buttons");

        // The free-coin booth does nothing here. Each lockable booth checks its unlock flag: while
        // it is not 1, a purchase starts, tagged with the booth-selection source, instead of a
        // level load.
        switch (gameType)
        {
            case GameType.FreeCoinBooth:
                break;
            case GameType.CoinStoreBooth:
                BoothSelectionScreen.instance.CoinStoreButtonClicked();break;
            case GameType.MakerStoreBooth:
                if(BoothSelectionScreen.instance!=null)
                    BoothSelectionScreen.instance.fromMakerStoreBooth = true;
                BoothSelectionScreen.instance.MakerStoreButtonClicked();
                break;
            case GameType.CannoliMaker:
                if (Game.cannoliMakerUnlocked != 1)
                {
                    InAppBridge.instance.InitiateProductPurchase("com.selterex.pizzafoodmaker.mystery", "Booth_Select");
                }
                else
                {
                    // Game.currentGameType is set now, before the LoadLevel call that runs 0.5 s
                    // later.
                    Game.currentGameType = gameType;
                    Invoke("LoadLevel", 0.5f);
                }
            	break;
            case GameType.GelatoMaker:
                if (Game.gelatoMakerUnlocked != 1)
                {
                    InAppBridge.instance.InitiateProductPurchase("com.selterex.pizzafoodmaker.gelato", "Booth_Select");
                }
                else
                {
                    Game.currentGameType = gameType;
                    Invoke("LoadLevel", 0.5f);
                }
            	break;
            case GameType.PizzaCatch:
                if (Game.pizzaCatchUnlocked != 1)
                {
                    InAppBridge.instance.InitiateProductPurchase("com.selterex.pizzafoodmaker.pizza.catch", "Booth_Select");
                }
                else
                {
                    Game.currentGameType = gameType;
                    Invoke("LoadLevel", 0.5f);
                }
            	break;
            case GameType.MozarellaSticksMaker:
                if (Game.mozarellaSticksMakerUnlocked != 1)
                {
                    InAppBridge.instance.InitiateProductPurchase("com.selterex.pizzafoodmaker.mozzarella", "Booth_Select");
                }
                else
                {
                    Game.currentGameType = gameType;
                    Invoke("LoadLevel", 0.5f);
                }
            	break;
            default:
                Game.currentGameType = gameType;
                Invoke("LoadLevel", 0.5f);
            	break;
        }
    }
    /// <summary>
    /// Logs whether a rewarded ad is ready at this moment. It then loads the scene whose name
    /// equals the GameType enum name, so every playable booth needs a scene with exactly that name.
    /// </summary>
    void LoadLevel()
    {
		IPsdkRewardedAds plugin = PSDKMgr.Instance.GetRewardedAdsService();
		if(plugin.IsAdReady()) {
			TTCommon.LogEvent("Impressions_With_RV_Available"
                                             , false, new string[]{"RV", String.Empty});

		} else {
			TTCommon.LogEvent("Impressions_No_RV_Available"
                                             , false, new string[]{"RV", String.Empty});
			
		}
        Application.LoadLevel(gameType.ToString());
    }
    void HandlePurchaseCompleteEvent(Unibill.PurchaseEvent obj)
    {
        // Any purchase that carries an item, not only this tile's product, refreshes the whole
        // map, and that refresh shows whichever booth was bought as unlocked.
        if (obj.PurchasedItem != null && BoothSelectionScreen.instance != null)
        {
            BoothSelectionScreen.instance.RefreshBooth();
        }
    }
}
