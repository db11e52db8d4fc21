/*
 * Switches the main menu between the title screen and the booth map, keeping exactly one of them
 * active, and logs on each switch whether a rewarded ad is ready.
 */
using UnityEngine;
public class MainMenuScreenHandler : MonoBehaviour
{
	public enum MainMenuScreens
	{
	    MainScreen,
		BoothSelectionScreen
	}
	public static MainMenuScreens mainMenuScreenType;
	public static MainMenuScreenHandler instance;

	public static bool isMainMenuLoaded;

	public BoothSelectionScreen boothSelectionScreen;
	public MainScreen mainScreenScript;
	public static bool startAtBoothSelect = false;
	void Awake ()
	{
		instance = this;
	}

	void Start ()
	{
		isMainMenuLoaded = true;
		_ = MenuStack.HasPopups; // MenuStack creates itself on first use: the back key works from the start
		DisableAllScreen ();

		// BoothSelectionScreen.BackButtonClicked clears this flag. While it is set, loading goes
		// through MainScreen's play-button handler instead of showing the title screen.
		if (startAtBoothSelect)
        {
			MainScreen.instance._PlayButtonClicked();
        }
        else
            EnableScreen(MainMenuScreens.MainScreen);
            
	}

    public void EnableScreen (MainMenuScreens screenType)
	{
		DisableAllScreen ();
		if (screenType == MainMenuScreens.MainScreen)
        {
            mainScreenScript.gameObject.SetActive(true);
        }
		else if (screenType == MainMenuScreens.BoothSelectionScreen)
        {
			boothSelectionScreen.gameObject.SetActive(true);
            // The scroll view is switched on explicitly because closing the map or showing a popup
            // may have left it hidden.
            boothSelectionScreen.scrollView.gameObject.SetActive(true);
			boothSelectionScreen.ShowEffect();
		}


		var plugin = TabTale.Plugins.PSDK.PSDKMgr.Instance.GetRewardedAdsService();
		if(plugin.IsAdReady()) {
			TTCommon.LogEvent("Impressions_With_RV_Available"
			                                 , false,new string[]{ "RV", string.Empty});
		} else {
			TTCommon.LogEvent("Impressions_No_RV_Available"
                                             , false,new string[]{ "RV", string.Empty});
		}
	}

	public void DisableAllScreen ()
	{
		boothSelectionScreen.gameObject.SetActive (false);
		mainScreenScript.gameObject.SetActive (false);
		
	}
}
