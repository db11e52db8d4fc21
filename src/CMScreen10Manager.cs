/*
 * Sets up a decoration screen: routes mystery-button clicks to the decoration GUI, shows that
 * screen and, half a second later, may show an interstitial. OnScreenDone reveals the next-screen
 * button once.
 */
using UnityEngine;
using System.Collections;

public class CMScreen10Manager : MonoBehaviour {
	private bool isFinished;

	void Start () {
		GamePlayCommonGUI.instance.scriptToCallOnMysteryButtonClicked = DecorationScreenGUI.instance;
		GamePlayCommonGUI.instance.ShowDecorationScreen();
		StartCoroutine(WaitToShowInterstitial());
	}
	
	public void OnScreenDone () {
		if(isFinished)	return;
		isFinished = true;
		GamePlayCommonGUI.instance.nextScreenButton.SetActive(true);
	}

	IEnumerator WaitToShowInterstitial() {
		yield return new WaitForSeconds(0.5f);                      
		// The ad is skipped when the no-ads flag equals 1 or when TTCommon has no instance.
		if(TTCommon.Instance!=null && Game.noAdsUnlocked != 1){
			TTCommon.Instance.ShowInterstitial (TTCommon.kInterstitialKey);
		}
	}
}
