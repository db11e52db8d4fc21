using UnityEngine;
using System.Collections;

//For Theming:
//Mixer animation
public class GMScreen6Manager : MonoBehaviour {
	public RandomTranslation[] elementTranslationScript;
	public IngredientMixingScreen mixScript;
	public PackedSprite[] liquidAnimations;
	public Renderer finalMix;
	public Renderer flavorMix;
	
	private bool isFinished;
	
	void Start () {
		finalMix.material.SetColor("_TintColor", GelatoMakerMangerScript.instance.currentSelectedColor);
		flavorMix.material.SetColor("_TintColor", GelatoMakerMangerScript.instance.currentSelectedColor);
		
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
			for(int i=0;i<liquidAnimations.Length;i++) {
				if (liquidAnimations[i] && !liquidAnimations[i].IsAnimating())
					liquidAnimations[i].PlayAnim();
			}
				
			//start mixing the elements now
			elementTranslationScript[0].shouldTranslate = true;
		}else {
			for(int i=0;i<liquidAnimations.Length;i++) {
				if (liquidAnimations[i] && liquidAnimations[i].IsAnimating())
					liquidAnimations[i].StopAnim();
			}
			
			elementTranslationScript[0].shouldTranslate = false;		//Click is released so stop the translations on elements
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
