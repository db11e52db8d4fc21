/*
 * Prepares the decoration screen: puts the stick texture chosen earlier on every stick renderer,
 * points the mystery button at the decoration GUI and shows it, then half a second later shows an
 * interstitial if TTCommon.Instance exists and noAdsUnlocked is not 1.
 */
using UnityEngine;
using System.Collections;

public class MSScreen9Manager : MonoBehaviour 
{
    public GameObject[] stickTextures;
    bool isFinished;

	void Start () 
    {
        int count = stickTextures.Length;
        for (int i = 0; i < count; i++ )
            stickTextures[i].GetComponent<Renderer>().material.mainTexture = MozzarellaMakerManagerScript.instance.currentMozzarellaStickTexture;       

        GamePlayCommonGUI.instance.scriptToCallOnMysteryButtonClicked = DecorationScreenGUI.instance;
        GamePlayCommonGUI.instance.ShowDecorationScreen();

        StartCoroutine(WaitToShowInterstitial());
	}    

    public void OnScreenDone()
    {
        // Guard so repeated calls turn on the next button only once.
        if (isFinished)
            return;
        isFinished = true;
        GamePlayCommonGUI.instance.nextScreenButton.SetActive(true);       
    }    

    IEnumerator WaitToShowInterstitial()
    {
        yield return new WaitForSeconds(0.5f);
        if (TTCommon.Instance != null && Game.noAdsUnlocked != 1)
            TTCommon.Instance.ShowInterstitial(TTCommon.kInterstitialKey, false);
    }
}
