/*
 * Builds the finished drink for decoration. It applies the chosen straw, glass and soda colour,
 * and resizes the straw to its texture's shape. It hands the mystery button to the decoration GUI
 * and opens the decoration screen. OnScreenDone only shows the Next button.
 */
using UnityEngine;
using System.Collections;

public class SMScreen6Manager : MonoBehaviour
{
	public GameObject straw;
	public GameObject sodaCup;
	public GameObject soda;

	void Start ()
	{
        Texture2D tex = SodaMachineMakerManager.instance.selectedStrawTexture;
        // The casts keep the division in floating point.
        float aspect = (float)tex.width / (float)tex.height;

        Vector3 strawScale = straw.transform.localScale;
        // The height is kept and the width set to match. A 128×512 texture gives 0.25, so x
        // becomes a quarter of y.
        strawScale.x = aspect * strawScale.y;
        straw.transform.localScale = strawScale;

		straw.GetComponent<Renderer>().material.mainTexture = SodaMachineMakerManager.instance.selectedStrawTexture;
		sodaCup.GetComponent<Renderer>().material.mainTexture = SodaMachineMakerManager.instance.selectedGlassTexture;
		
		// This uses the same main × 6 + shade lookup as the flavour screen.
		int index = MainSodaColorSelectionScript.instance.currentItemIndex * 6 + SubSodaColorSelectionScript.instance.currentItemIndex;
		soda.GetComponent<Renderer>().material.color = SubSodaColorSelectionScript.instance.sodaColors[index];
		
		// From here on the mystery button acts on decorations.
		GamePlayCommonGUI.instance.scriptToCallOnMysteryButtonClicked = DecorationScreenGUI.instance;
		GamePlayCommonGUI.instance.ShowDecorationScreen();
		StartCoroutine(WaitToShowInterstitial());
	}
	
    public void OnScreenDone()
    {
		GamePlayCommonGUI.instance.nextScreenButton.SetActive(true);
	}
	
	IEnumerator WaitToShowInterstitial()
	{
		yield return new WaitForSeconds(0.5f);
		
		if(TTCommon.Instance != null && Game.noAdsUnlocked != 1)
			TTCommon.Instance.ShowInterstitial(TTCommon.kInterstitialKey, false);
	}
}
