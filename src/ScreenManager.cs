/*
 * Drives a maker's sequence of screens. Awake loads every prefab under "_MakerPrefabs/" plus
 * folderName, and Start creates the first one at the origin. Each LoadNextScreen slides the
 * current screen 8 units left while the next one slides in from x = 8. Screens appear in the order
 * Resources.LoadAll returns them.
 */
using UnityEngine;
using P31RestKit;

public class ScreenManager : MonoBehaviour {

	public static ScreenManager instance;
	
	public bool isDrinkingScreen;
	public int currentScreenIndex;
	public string folderName;
	public GameObject[] screensPrefabs;
	public GameObject currentScreenObject;
	void Awake(){

		currentScreenIndex = 0;
		if(MainMenuScreenHandler.isMainMenuLoaded){
			currentScreenIndex = 0;
		}
		instance = this;
		GetScreensFromResource ();
	}


	void GetScreensFromResource(){
		Object[] loadedScreens = Resources.LoadAll("_MakerPrefabs/" + folderName);
		
		screensPrefabs = new GameObject[loadedScreens.Length + 1];
		for (int i = 0; i < loadedScreens.Length; i++) {
			screensPrefabs [i] = (GameObject)loadedScreens [i];
		}
	}

	void Start () {

		currentScreenObject = (GameObject) Instantiate(screensPrefabs[currentScreenIndex], Vector3.zero, Quaternion.identity);

	}

	public void LoadNextScreen(){
		currentScreenIndex++;

		iTween.Defaults.easeType = iTween.EaseType.easeOutExpo;
		iTween.MoveTo(currentScreenObject, new Vector3(-8, 0, 0), 1.0f);
		// Destruction waits out the 1-second move, so the old screen stays visible while it slides
		// away.
		Destroy(currentScreenObject, 1.0f);
		
		currentScreenObject = (GameObject)Instantiate(screensPrefabs[currentScreenIndex], new Vector3(8,0,0), Quaternion.identity);
		iTween.MoveTo(currentScreenObject, new Vector3(0, 0, 0), 1.0f);

	}

}
