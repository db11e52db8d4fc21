using UnityEngine;
using System.Collections;

public class MSScreen4Manager : MonoBehaviour {
	public RandomTranslation[] elementTranslationScript;
	public IngredientMixingScreen mixScript;
	public PackedSprite liquidAnimation;
	
	private bool isFinished;
	
	void Start () {
		StartCoroutine (WaitToShowInterstitial());
	}
	
	void LateUpdate () {
		if (isFinished)
			return;
		
		if (mixScript.isMixingFinished) {
			//Mixing done
			OnScreenDone();
		}
		
		if (mixScript.isMixing) {
			for (int i = 0; i < elementTranslationScript.Length; i++) {
				elementTranslationScript[i].shouldTranslate= true;
			}
			
			if (liquidAnimation && !liquidAnimation.IsAnimating())
				liquidAnimation.PlayAnim();
		}else {
			for (int i = 0; i < elementTranslationScript.Length; i++) {
				elementTranslationScript[i].shouldTranslate = false;
			}
			
			if (liquidAnimation && liquidAnimation.IsAnimating())
				liquidAnimation.StopAnim();
		}
	}
	
	void OnScreenDone () {
		if (isFinished)
			return;
		
		isFinished = true;
		GamePlayCommonGUI.instance.OnScreenDone(false);
	}	
	
	IEnumerator WaitToShowInterstitial () {
		yield return new WaitForSeconds(0.5f);
		
		#if !(UNITY_TEMEMOS)
		if (TTCommon.Instance != null && Game.noAdsUnlocked != 1) {
			TTCommon.Instance.ShowInterstitial(TTCommon.kInterstitialKey, false);
		}
		#endif
	}
}
