/*
 * Final gelato screen. It copies the chosen cone texture and colour onto the cone and the three
 * gelato layers, points the mystery button at DecorationScreenGUI and switches the GUI to the
 * decoration screen. Half a second later an interstitial is requested unless no-ads is unlocked.
 * Finishing here only reveals the next button.
 */
using UnityEngine;
using System.Collections;

public class GMScreen11Manager : MonoBehaviour {
	public Renderer cone;
	public Renderer gelato;
	public Renderer gelatoLayer;
	public Renderer gelatoFill;
	// Use this for initialization
	void Start () {
		cone.material.mainTexture = GelatoMakerMangerScript.instance.currentConeTexture;
		gelato.material.color = GelatoMakerMangerScript.instance.currentSelectedColor;
		gelatoLayer.material.color = GelatoMakerMangerScript.instance.currentSelectedColor;
		gelatoFill.material.color = GelatoMakerMangerScript.instance.currentSelectedColor;
		GamePlayCommonGUI.instance.scriptToCallOnMysteryButtonClicked = DecorationScreenGUI.instance;
		GamePlayCommonGUI.instance.ShowDecorationScreen();

		StartCoroutine(WaitToShowInterstitial());
	}
	
	public void OnScreenDone () {
		GamePlayCommonGUI.instance.nextScreenButton.SetActive(true);
	}

	IEnumerator WaitToShowInterstitial()
	{
		yield return new WaitForSeconds(0.5f);
		if(TTCommon.Instance != null && Game.noAdsUnlocked != 1) {
			TTCommon.Instance.ShowInterstitial(TTCommon.kInterstitialKey);
		}
	}
}
