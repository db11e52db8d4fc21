/*
 * Runs the challenge popup, which asks for a particular booth and later pays out coins. Static
 * fields carry the request and completion state across scene loads, and Start picks the request
 * screen or the reward screen from challengeCompleted. Both paths refresh the booth map, whose
 * tiles read requestedBoothType to place the confetti. PrepareOrderClicked either starts a
 * purchase for a locked booth or loads the requested booth's scene.
 */
using UnityEngine;
using TabTale.Plugins.PSDK;

public class ChallengePopUp : MonoBehaviour
{
    public static bool challengeCompleted = false;
    public static GameType requestedBoothType = GameType.None;
    public static GameType lastCompletedBoothType = GameType.None;
    public static ChallengePopUp instance;
    public GameObject requestScreen;
    public GameObject coinEarnedScreen;
    public Transform finalPos;
    public UITexture bg;
    public UISprite boothItemImage;
    public AnimatedCoin animatedCoinScript;
    bool ClickCollectOnce;
    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        if (challengeCompleted)
        {
            ShowCoinEarnedPopup();
        }
        else
            ShowNewRequest();
    }

    public void ShowNewRequest()
    {
        coinEarnedScreen.SetActive(false);
        requestScreen.SetActive(true);
        // Integer Random.Range excludes its upper bound, so the background is PopUp_Challenge_1, 2
        // or 3.
        LoadBG("PopUp_Challenge_" + Random.Range(1, 4));
        // An existing request is kept, so reopening the popup shows the same booth. Only when none
        // is pending is a new type taken from MakerUtility.GetRandomNumberExcept, called with the
        // last completed type and the bounds 0 and 5; the map is then refreshed so the confetti
        // moves to that booth.
        if (requestedBoothType == GameType.None)
        {
            requestedBoothType = (GameType)MakerUtility.GetRandomNumberExcept((int)lastCompletedBoothType, 0, 5);
            RefreshBoothsAndPlaySound();
        }
        switch (requestedBoothType)
        {
            case GameType.PizzaMaker:
                boothItemImage.spriteName = "PizzaBooth";
                break;
            case GameType.MozarellaSticksMaker:
                boothItemImage.spriteName = "MozzarrellaSticksBooth";
                break;
            case GameType.GelatoMaker:
                boothItemImage.spriteName = "GelatoBooth";
                break;
            case GameType.SpaghettiAndMeatBallsMaker:
                boothItemImage.spriteName = "SpaghettiBooth";
                break;
            case GameType.SodaMachineMaker:
                boothItemImage.spriteName = "SodaMachineBooth";
                break;
            case GameType.CannoliMaker:
                if (requestedBoothType == GameType.CannoliMaker && Game.cannoliMakerUnlocked == 0)
                {
                    boothItemImage.spriteName = "Booth_MysteryBooth";
                }
                else
                    boothItemImage.spriteName = "CannoliBooth";
                break;
        }
    }
    public void ShowCoinEarnedPopup()
    {
        requestScreen.SetActive(false);
        coinEarnedScreen.SetActive(true);
        LoadBG("PopUp_EarnedCoins");
        // Clearing the request here makes the next ShowNewRequest draw a new booth.
        requestedBoothType = GameType.None;
        RefreshBoothsAndPlaySound();
    }

    void LoadBG(string imageName)
    {
        string _path = "Challenge_UI/" + imageName;
        Object bgObj = Resources.Load(_path, typeof(Texture2D));
        if (bgObj != null)
        {
            bg.mainTexture = bgObj as Texture2D;
        }
    }

    void RefreshBoothsAndPlaySound()
    {
        if(BoothSelectionScreen.instance)
            BoothSelectionScreen.instance.RefreshBooth();
        // The sound is chosen by which screen is active, so callers must switch the screens first,
        // as both callers do.
        if (coinEarnedScreen.activeSelf)
            AudioManager.Play("completion_musical_coins");
        else
            AudioManager.Play("newgoal");
    }

    public void PrepareOrderClicked()
    {
        AudioManager.Play("buttons");
        // Only cannoli and gelato requests are checked for a lock here; any other request loads
        // its scene after 0.5 s.
        if (requestedBoothType == GameType.CannoliMaker && Game.cannoliMakerUnlocked == 0)
        {
            InAppBridge.instance.InitiateProductPurchase("com.selterex.pizzafoodmaker.mystery", "Challenge_Popup");
        }
        else if (requestedBoothType == GameType.GelatoMaker && Game.gelatoMakerUnlocked == 0)
        {
            InAppBridge.instance.InitiateProductPurchase("com.selterex.pizzafoodmaker.gelato", "Challenge_Popup");
        }
        else
            Invoke("LoadLevel", 0.5f);
    }

    void LoadLevel()
    {
        Game.currentGameType = requestedBoothType;
        Application.LoadLevel(requestedBoothType.ToString());
    }

    public void CollectButtonClicked()
    {
        // The flag lets collection run only once per popup. It then animates 10 coins from the
        // origin to finalPos over 0.5 s.
        if (!ClickCollectOnce)
        {
            
            ClickCollectOnce = true;
            AudioManager.Play("CoinRewarded");
            challengeCompleted = false;
            animatedCoinScript.Animate(new Vector3(0, 0, 0), finalPos.localPosition, 10, 0.5f, null);
        }
    }
    public void CloseButtonClicked()
    {
        if (BoothSelectionScreen.instance)
            BoothSelectionScreen.instance.ShowBoothStuff(true);
        Destroy(animatedCoinScript.gameObject);
        AudioManager.Play("buttons");
        Destroy(gameObject, 0.5f);
    }
    public void IncrementCoins()
    {
        // Adds exactly one coin per call.
        Game.NumCoins ++;
    }
}
