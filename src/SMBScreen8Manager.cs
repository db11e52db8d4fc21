/*
 * Final decoration screen. It tints the spaghetti with the chosen color, routes the mystery button
 * to DecorationScreenGUI and opens the decoration screen. Half a second later it shows an
 * interstitial unless no-ads is unlocked.
 */
using UnityEngine;
using System.Collections;

public class SMBScreen8Manager : MonoBehaviour {

	public Renderer[] spaghetti;
	
	void Start () {

		for (int i=0;i<spaghetti.Length;i++)
		{
			spaghetti[i].material.color = SpaghettiMakerManagerScript.instance.currentSelectedColor;
		}
		GamePlayCommonGUI.instance.scriptToCallOnMysteryButtonClicked = DecorationScreenGUI.instance;
		GamePlayCommonGUI.instance.ShowDecorationScreen();
		StartCoroutine(WaitToShowInterstitial());
	}

	public void OnScreenDone ()
	{
		// Only reveals the next-screen button.
		GamePlayCommonGUI.instance.nextScreenButton.SetActive(true);
	}

	IEnumerator WaitToShowInterstitial()
	{
		yield return new WaitForSeconds(0.5F);
		if (TTCommon.Instance !=null && Game.noAdsUnlocked!=1)
		{
			TTCommon.Instance.ShowInterstitial (TTCommon.kInterstitialKey, false);
		}
	}
}
