/*
 * Drives the final eating or drinking screen: on start it hides the camera button, flashes a
 * two-second elation and sets the instruction text from ScreenManager's drinking flag. The
 * eat-again button resets the eating collider, and on the drinking screen it also resets the
 * straw. The home button bumps the saved play counters, then loads the main menu half a second
 * later. The capture button asks through a native alert. On Save, a coroutine chain grabs the
 * frame, writes a PNG under persistentDataPath and hands that file to the gallery.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Handles the gameplay gui items
/// </summary>
public class EatingScreenGUI : MonoBehaviour
{
	/// <summary>
	/// Set in Awake so other scripts can reach it from their Start; if two copies exist, the last
	/// Awake wins.
	/// </summary>
	public static EatingScreenGUI instance;
	public UILabel coinsAmount;
	public GameObject cameraButton;

	// Use this for initialization

	private void Awake()
	{
		instance = this;
	}

	void Start()
	{
		cameraButton.SetActive(false);
		ElationManager.instance.ShowElation();
		// HideElation is invoked by name on the ElationManager, so the elation is cut to zero
		// scale after two seconds whatever the tween is doing.
		ElationManager.instance.Invoke ("HideElation", 2.0f);
		if(ScreenManager.instance.isDrinkingScreen) {
			GamePlayCommonGUI.instance.instructionText.text = "Drink It !!!";
		}
		else {
			GamePlayCommonGUI.instance.instructionText.text = "Eat It !!!";
		}

	}

	public void EatAgainButtonClicked()
	{
		AudioManager.Play("buttons");
		EatingCollider.instance.EatAgainButtonClicked();
		if(ScreenManager.instance.isDrinkingScreen) {
			StrawSipScript.instance.ResetDrinkingScreen();
		}
	}



	public void HomeButtonClicked()
	{
		AudioManager.Play("buttons");
		Game.showInterstitialAfterReturningFromMinigame = true;

		// Incremented and saved through Game; MakerGamePlayCount below is a separate counter kept
		// directly in PlayerPrefs, e.g. a stored 4 becomes 5, and a missing key starts from 0 and
		// becomes 1.
		Game.ShowGoalsAfterThirdRun++;
		Game.SaveGameSettings();
		
		int makerPlayCount = PlayerPrefs.GetInt("MakerGamePlayCount", 0);
		makerPlayCount++;
		PlayerPrefs.SetInt("MakerGamePlayCount", makerPlayCount);
		
		// LoadMainMenu runs by name 0.5 s later, and it first sets the main menu to open on the
		// booth selection screen.
		Invoke("LoadMainMenu", 0.50f);
		
	}

	void LoadMainMenu()
	{
		MainMenuScreenHandler.mainMenuScreenType = MainMenuScreenHandler.MainMenuScreens.BoothSelectionScreen;
		Application.LoadLevel ("Main Menu");
	}

	public void CaptureButtonClicked()
	{
		AudioManager.Play("buttons");
		// CaptureScreenShot is passed by name with this object as the target, so renaming it
		// breaks the Save path.
		NativeAlertManager.instance.ShowAlertWindowWithButtons ("Add to photos?", "Would you like to save your creation?", "No", "Save", "Save", "CaptureScreenShot", this);
	}

	void CaptureScreenShot()
	{
		StartCoroutine(TakeScreenShot());
	}

	IEnumerator TakeScreenShot()
	{
		AudioManager.Play("camera");
		
		// The name is built from the current local time as month, day, two-digit year, 12-hour
		// hour, minute and second, so two shots in the same second share a name.
		string fileName = "IceCreamTruck"+DateTime.Now.ToString("MMddyyhhmmss")+".png";
		yield return StartCoroutine( takeScreenShot( fileName, (string imagePath) =>
		                                            {
			Debug.Log(@"Screenshot taken");
			// The callback ignores imagePath and rebuilds the same path from persistentDataPath
			// and fileName, which matches what takeScreenShot wrote.
			Prime31.EtceteraAndroid.saveImageToGallery(Application.persistentDataPath + "/" + fileName, fileName);
		}));
	}

	// Save an image to the application's documents directory and return the path
	public static IEnumerator takeScreenShot( string filename, Action<string> completionHandler )
	{
		// A static method has no component of its own to start coroutines, so the capture runs on
		// the plugin's shared surrogate object. The PNG is written and the texture destroyed
		// before the handler receives the path.
		yield return Prime31.AbstractManager.coroutineSurrogate.StartCoroutine( getScreenShotTexture( tex =>
		                                                                                             {
			// get the app storage directory
			var pathToFile = System.IO.Path.Combine( Application.persistentDataPath, filename );
			
			// encode and save the PNG
			System.IO.File.WriteAllBytes( pathToFile, tex.EncodeToPNG() );
			Destroy( tex );
			
			// invoke the completion handler if we got one
			if( completionHandler != null ) {
				completionHandler( pathToFile );
			}
		}) );
	}
	
	
	public static IEnumerator getScreenShotTexture( Action<Texture2D> completionHandler )
	{
		// ReadPixels must run after the frame has rendered, so the wait comes first; the RGB24
		// texture is screen-sized and has no alpha.
		yield return new WaitForEndOfFrame();
		
		var tex = new Texture2D( Screen.width, Screen.height, TextureFormat.RGB24, false );
		tex.ReadPixels( new Rect( 0, 0, Screen.width, Screen.height ), 0, 0 );
		tex.Apply();
		
		// invoke the completion handler
		completionHandler( tex );
	}

}
