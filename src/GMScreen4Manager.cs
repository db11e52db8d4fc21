/*
 * Runs the same mixing watch as screen 2, but while mixing it also sets each RandomTranslation's
 * shouldTranslate, and clears it otherwise. Completion happens once when the mixer reports
 * finished.
 */
using UnityEngine;

public class GMScreen4Manager : MonoBehaviour {
	public RandomTranslation[] elementTranslationScript;
	public IngredientMixingScreen mixScript;
	public PackedSprite[] liquidAnimations;
	bool isFinished;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if(isFinished) {
			return;
		}
		
		if(mixScript.isMixingFinished) {
			OnScreenDone();
		}
		
		if(mixScript.isMixing) {
			for(int i = 0; i < elementTranslationScript.Length; i++)
			{
				elementTranslationScript[i].shouldTranslate = true;
				// liquidAnimations is indexed by the translation loop, so it needs at least as
				// many slots as elementTranslationScript; empty slots are skipped.
				if(liquidAnimations[i] && !liquidAnimations[i].IsAnimating()) {
					liquidAnimations[i].PlayAnim();
				}
				
			}
		}
		else {
			for(int i = 0; i < elementTranslationScript.Length; i++)
			{
				elementTranslationScript[i].shouldTranslate = false;
				if(liquidAnimations[i] && liquidAnimations[i].IsAnimating()) {
					liquidAnimations[i].StopAnim();
				}
				
			}
		}
	}
	
	void OnScreenDone()
	{
		if(isFinished) {
			return;
		}
		isFinished = true;
		GamePlayCommonGUI.instance.OnScreenDone(false);
	}
}
