/*
 * Holds the game's global state as statics: the current state and game type, the unlock and
 * completion flags, and a coin balance that lives in PlayerPrefs. LoadGameSettings reads every
 * flag from PlayerPrefs and writes them back through SaveGameSettings; GlobalObject's purchase
 * handler sets flags and then saves. Setting NumCoins logs an earned or spent analytics event by
 * game type, saves at once and refreshes any live coin labels. isPurchased and
 * IsEverythingPurchased answer from the in-memory flags, so LoadGameSettings must run before them.
 */
using UnityEngine;

public class Game : MonoBehaviour
{
    public enum GameState
    {
        None,
        Start,
        Playing,
        Pause,
        GameOver,
        Finish
    };

    public const int NumDefaultCoins = 50;
    public const string NumCoinsKey = "NumCoins";
    /// <summary>
    /// Both accessors reread PlayerPrefs before using this field, so the stored value, not the
    /// field, is the source of truth.
    /// </summary>
    private static int _numCoins = -1;
    public static int NumCoins
    {
        get
        {
            // A missing key yields NumDefaultCoins, so a fresh install reports 50 coins.
            _numCoins = PlayerPrefs.GetInt(NumCoinsKey, NumDefaultCoins);
            return _numCoins;
        }
        set
        {
            // The stored balance is the baseline for the difference: with 50 stored, setting 30
            // logs 20 spent and setting 80 logs 30 earned.
            _numCoins = PlayerPrefs.GetInt(NumCoinsKey, NumDefaultCoins);
            if (_numCoins != -1 && value < _numCoins)
            {
                // Only the six maker types and four mini-game types log; any other type, None
                // included, saves the new balance without an event.
                if (currentGameType == GameType.PizzaMaker ||
                    currentGameType == GameType.SodaMachineMaker ||
                    currentGameType == GameType.SpaghettiAndMeatBallsMaker ||
                    currentGameType == GameType.MozarellaSticksMaker ||
                    currentGameType == GameType.CannoliMaker ||
                    currentGameType == GameType.GelatoMaker)
                {
                    TTCommon.LogEvent("Makers_EconomySpent", false, "Spent", (_numCoins - value).ToString());
                }
                else if (currentGameType == GameType.DartThrow ||
                         currentGameType == GameType.DownAClown ||
                         currentGameType == GameType.SkeeBall ||
                         currentGameType == GameType.PizzaCatch)
                {
                    TTCommon.LogEvent("MiniGames_EconomySpent", false, "Spent", (_numCoins - value).ToString());
                }
            }

            // Equal values log nothing.
            if (_numCoins != -1 && value > _numCoins)
            {
                if (currentGameType == GameType.PizzaMaker ||
                    currentGameType == GameType.SodaMachineMaker ||
                    currentGameType == GameType.SpaghettiAndMeatBallsMaker || 
                    currentGameType == GameType.MozarellaSticksMaker ||
                    currentGameType == GameType.CannoliMaker ||
                    currentGameType == GameType.GelatoMaker)
                {
                    TTCommon.LogEvent("Makers_EconomyEarned", false, "Earned", (value - _numCoins).ToString());
                }
                else if (currentGameType == GameType.DartThrow ||
                    currentGameType == GameType.DownAClown ||
                    currentGameType == GameType.SkeeBall ||
                    currentGameType == GameType.PizzaCatch)
                {
                    TTCommon.LogEvent("MiniGames_EconomyEarned", false, "Earned", (value - _numCoins).ToString());
                }
            }

            // PlayerPrefs.Save writes to disk at once rather than waiting for the application to
            // exit.
            _numCoins = value;
            PlayerPrefs.SetInt(NumCoinsKey, _numCoins);
            PlayerPrefs.Save();

            // Each of the three coin displays is refreshed only when its instance exists in the
            // loaded scenes.
            if (GamePlayCommonGUI.instance != null)
            {
                GamePlayCommonGUI.instance.UpdateCoinsGUIText();
            }

            if (MainScreen.instance != null)
            {
                MainScreen.instance.UpdateCoinsGUIText();
            }
            if (CommonCoinStuffs.instance != null)
            {
                CommonCoinStuffs.instance.UpdateFreakinCoinLabel();
            }
        }
    }

    /// <summary>
    /// When true, InAppBridge grants a product directly through GlobalObject and skips the billing
    /// library.
    /// </summary>
    public static bool isTestIAPEnabled;

    public static GameState gameState;

    public static GameType currentGameType = GameType.None;

    /// <summary>
    /// The unlock and completion flags are ints, matching PlayerPrefs.GetInt and SetInt, and the
    /// code tests them against 1.
    /// </summary>
    public static int allUnlocked;
    public static int pizzaMakerUnlocked;
    public static int sodaMachineMakerUnlocked;
    public static int spaghettiAndMeatBallsMakerUnlocked;
    public static int mozarellaSticksMakerUnlocked;
    public static int cannoliMakerUnlocked;
    public static int gelatoMakerUnlocked;
    public static int noAdsUnlocked;
    public static int noOfMakersCompleted;
    public static int pizzaCatchUnlocked;
    public static int currentRenderQueueIndexOffset;
    public static bool isStarting = true;
    public static int isPizzaCompleted;
    public static int isSodaMachineCompleted;
    public static int isSpaghettiMeatBallsCompleted;
    public static int isMozarellaSticksCompleted;
    public static int isCannoliCompleted;
    public static int isGelatoCompleted;

    public static int ShowGoalsAfterThirdRun = 0;

    public static bool showInterstitialAfterReturningFromMinigame;

    public static void Reset()
    {
        // Deletes every PlayerPrefs key, not only this class's keys; the static fields keep their
        // values until LoadGameSettings runs again.
        PlayerPrefs.DeleteAll();
    }

    public static void LoadGameSettings()
    {
        // Assigning through the setter with the value already stored logs no event, since the
        // values are equal, but still saves and refreshes the coin labels.
        NumCoins = PlayerPrefs.GetInt(NumCoinsKey, NumDefaultCoins);
        allUnlocked = PlayerPrefs.GetInt("Unlock All Makers", 0);
        pizzaMakerUnlocked = PlayerPrefs.GetInt("Pizza Maker", 0);
        sodaMachineMakerUnlocked = PlayerPrefs.GetInt("Soda Machine Maker", 0);
        spaghettiAndMeatBallsMakerUnlocked = PlayerPrefs.GetInt("SpaghettiMeatballs Maker", 0);
        mozarellaSticksMakerUnlocked = PlayerPrefs.GetInt("MozarellaSticks Maker", 0);
        cannoliMakerUnlocked = PlayerPrefs.GetInt("Cannoli Maker", 0);
        gelatoMakerUnlocked = PlayerPrefs.GetInt("Gelato Maker", 0);
        // Unlike the other keys, this one uses the field's current value as its default, so a
        // missing key keeps whatever is already in memory.
        noAdsUnlocked = PlayerPrefs.GetInt("No Ads Unlocked", noAdsUnlocked);
        pizzaCatchUnlocked = PlayerPrefs.GetInt("Pizza Catch Mini Game", 0);

        isPizzaCompleted = PlayerPrefs.GetInt("Pizza Completed", 0);
        isSodaMachineCompleted = PlayerPrefs.GetInt("SodaMachine Completed", 0);
        isSpaghettiMeatBallsCompleted = PlayerPrefs.GetInt("SpaghettiMeatBalls Completed", 0);
        isMozarellaSticksCompleted = PlayerPrefs.GetInt("MozarellaSticks Completed", 0);
        isCannoliCompleted = PlayerPrefs.GetInt("Cannoli Completed", 0);
        isGelatoCompleted = PlayerPrefs.GetInt("Gelato Completed", 0);

        ShowGoalsAfterThirdRun = PlayerPrefs.GetInt("Show Goals After Third Run", 0);

        // Writing back gives every key an explicit entry, including those that were read as
        // defaults.
        SaveGameSettings();
    }

    public static void SaveGameSettings()
    {
        // Reads through the NumCoins getter, which takes the balance from PlayerPrefs, so the
        // stored balance is rewritten unchanged.
        PlayerPrefs.SetInt(NumCoinsKey, NumCoins);
        PlayerPrefs.SetInt("Unlock All Makers", allUnlocked);
        PlayerPrefs.SetInt("Pizza Maker", pizzaMakerUnlocked);
        PlayerPrefs.SetInt("Soda Machine Maker", sodaMachineMakerUnlocked);
        PlayerPrefs.SetInt("SpaghettiMeatballs Maker", spaghettiAndMeatBallsMakerUnlocked);
        PlayerPrefs.SetInt("MozarellaSticks Maker", mozarellaSticksMakerUnlocked);
        PlayerPrefs.SetInt("Cannoli Maker", cannoliMakerUnlocked);
        PlayerPrefs.SetInt("Gelato Maker", gelatoMakerUnlocked);
        PlayerPrefs.SetInt("No Ads Unlocked", noAdsUnlocked);
        PlayerPrefs.SetInt("Pizza Catch Mini Game", pizzaCatchUnlocked);

        PlayerPrefs.SetInt("Pizza Completed", isPizzaCompleted);
        PlayerPrefs.SetInt("SodaMachine Completed", isSodaMachineCompleted);
        PlayerPrefs.SetInt("SpaghettiMeatBalls Completed", isSpaghettiMeatBallsCompleted);
        PlayerPrefs.SetInt("MozarellaSticks Completed", isMozarellaSticksCompleted);
        PlayerPrefs.SetInt("Cannoli Completed", isCannoliCompleted);
        PlayerPrefs.SetInt("Gelato Completed", isGelatoCompleted);

        PlayerPrefs.SetInt("Show Goals After Third Run", ShowGoalsAfterThirdRun);
    }

    /// <summary>
    /// Uses the current game type.
    /// </summary>
    internal static bool isPurchased()
    {
        return isPurchased(currentGameType);
    }

    /// <summary>
    /// allUnlocked == 1 returns true for any type; otherwise only the six maker types are checked,
    /// so PizzaCatch, the other mini-games and None return false.
    /// </summary>
    internal static bool isPurchased(GameType type)
    {
        if (allUnlocked == 1)
        {
            return true;
        }

        if (type == GameType.PizzaMaker && pizzaMakerUnlocked == 1)
        {
            return true;
        }

        if (type == GameType.MozarellaSticksMaker && mozarellaSticksMakerUnlocked == 1)
        {
            return true;
        }

        if (type == GameType.CannoliMaker && cannoliMakerUnlocked == 1)
        {
            return true;
        }

        if (type == GameType.GelatoMaker && gelatoMakerUnlocked == 1)
        {
            return true;
        }

        if (type == GameType.SpaghettiAndMeatBallsMaker && spaghettiAndMeatBallsMakerUnlocked == 1)
        {
            return true;
        }

        if (type == GameType.SodaMachineMaker && sodaMachineMakerUnlocked == 1)
        {
            return true;
        }

        return false;
    }

    public static bool IsEverythingPurchased()
    {
        // Requires either the bundle flag or all six maker flags plus no-ads; pizzaCatchUnlocked
        // is not part of the check.
        return allUnlocked == 1 || (
            (pizzaMakerUnlocked == 1) &&
            (sodaMachineMakerUnlocked == 1) &&
            (spaghettiAndMeatBallsMakerUnlocked == 1) &&
            (mozarellaSticksMakerUnlocked == 1) &&
            (cannoliMakerUnlocked == 1) &&
            (gelatoMakerUnlocked == 1) && 
            noAdsUnlocked == 1);
    }

    public static string GetCurrentGameName()
    {
        string gameName = string.Empty;

        // Only the six maker types have a case; any other type leaves the name as string.Empty.
        switch (currentGameType)
        {
            case GameType.PizzaMaker:
                gameName = "Pizza_Maker";
                break;
            case GameType.MozarellaSticksMaker:
                gameName = "MozzarellaSticks_Maker";
                break;
            case GameType.SodaMachineMaker:
                gameName = "SodaMachine_Maker";
                break;
            case GameType.CannoliMaker:
                gameName = "Cannoli_Maker";
                break;
            case GameType.GelatoMaker:
                gameName = "Gelato_Maker";
                break;
            case GameType.SpaghettiAndMeatBallsMaker:
                gameName = "SpaghettiMeatBalls_Maker";
                break;
        }

        return gameName;
    }

}
