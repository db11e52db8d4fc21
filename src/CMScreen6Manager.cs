/*
 * Ties a second mixing step to a mixing script every frame: while it mixes, the ingredient
 * translation scripts run and the milk animation plays, otherwise both stop. Once mixing finishes,
 * the screen ends once.
 */
using UnityEngine;

public class CMScreen6Manager : MonoBehaviour {
	
	public RandomTranslation[] elementTranslationScript;
    	public IngredientMixingScreen mixScript;
	public PackedSprite milkAnimation;
	bool isFinished;
	
	// Use this for initialization
	void Start () {
	}

	void LateUpdate () {
		if(isFinished)	return;
		if(mixScript.isMixingFinished){
			OnScreenDone();
		}
		
		if(mixScript.isMixing){
			for(int i = 0; i < elementTranslationScript.Length; i++){
				elementTranslationScript[i].shouldTranslate = true;
			}
			// PlayAnim is issued only when the animation is idle, so a running animation is not
			// restarted every frame.
			if(milkAnimation && !milkAnimation.IsAnimating()){
				milkAnimation.PlayAnim(0);
			}
		}else{
			for(int i = 0; i < elementTranslationScript.Length; i++){
				elementTranslationScript[i].shouldTranslate = false;
			}
			if(milkAnimation && milkAnimation.IsAnimating()){
				milkAnimation.StopAnim();
			}
		}
	}

	void OnScreenDone(){
		if(isFinished) return;
		isFinished = true;
				GamePlayCommonGUI.instance.OnScreenDone(false);//pass true if you want to defer button presence
	}
}
