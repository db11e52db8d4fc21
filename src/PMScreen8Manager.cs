/*
 * Opens the decoration step. It hides the fumes, moves the pizza from the previous screen under
 * this object at its origin, points the mystery button at DecorationScreenGUI and shows the
 * decoration screen. Half a second later it requests an interstitial, unless ads are unlocked
 * away.
 */
using UnityEngine;
using System.Collections;

public class PMScreen8Manager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GameObject.Find("Fumes").SetActive(false);
		GameObject pizza = GameObject.Find("Pizza");
		pizza.transform.parent = transform;
		pizza.transform.localPosition = Vector3.zero;

		StartCoroutine(WaitToShowInterstitial());

		GamePlayCommonGUI.instance.scriptToCallOnMysteryButtonClicked = DecorationScreenGUI.instance;
		GamePlayCommonGUI.instance.ShowDecorationScreen();
	}

	public void OnScreenDone(){
		GamePlayCommonGUI.instance.nextScreenButton.SetActive(true);
	}
	
	IEnumerator WaitToShowInterstitial(){
		yield return new WaitForSeconds(0.5f);
		if (TTCommon.Instance != null && Game.noAdsUnlocked != 1)
		{
			TTCommon.Instance.ShowInterstitial(TTCommon.kInterstitialKey, false);
		}

	}
}
