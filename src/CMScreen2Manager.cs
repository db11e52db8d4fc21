/*
 * Mirrors a mixing script's state every frame: while it mixes, the ingredient translation scripts
 * and the dough rotation are on, otherwise they are off. Once mixing reports finished, the screen
 * ends once through GamePlayCommonGUI.
 */
using UnityEngine;

public class CMScreen2Manager : MonoBehaviour {

	public RandomTranslation[] elementTranslationScript;
	public IngredientMixingScreen mixScript;
	public RotationScript doughRotationScript;
	bool isFinished;

	// Use this for initialization
	void Start () {
	}
	
	void LateUpdate () {
		if(isFinished)	return;
		if(mixScript.isMixingFinished){
			OnScreenDone();
		}

		// The flags are still rewritten in the frame that finishes; the isFinished check stops
		// them from the next frame on.
		if(mixScript.isMixing){
			for(int i = 0; i < elementTranslationScript.Length; i++){
				elementTranslationScript[i].shouldTranslate = true;
			}
			doughRotationScript.rotate = true;
		}else{
			for(int i = 0; i < elementTranslationScript.Length; i++){
				elementTranslationScript[i].shouldTranslate = false;
			}
			doughRotationScript.rotate = false;
		}
	}

	void OnScreenDone(){
		if(isFinished)	return;
		isFinished = true;
				GamePlayCommonGUI.instance.OnScreenDone(false);//pass true if you want to defer button presence
	}
}
