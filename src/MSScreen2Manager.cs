/*
 * Mirrors the mixer's state: the liquid animations play while mixing and stop when it pauses. The
 * screen ends once, when mixing is reported finished.
 */
using UnityEngine;

//For Theming:
//Mixer animation
public class MSScreen2Manager : MonoBehaviour {
	public IngredientMixingScreen mixScript;
	public PackedSprite[] liquidAnimations;
	
	private bool isFinished;
	
	void Start () {

	}
	
	void LateUpdate () {
		if (isFinished)
			return;
		
		// The rest of this frame still runs after finishing; isFinished stops the frames that
		// follow.
		if (mixScript.isMixingFinished) {
			//Mixing done
			OnScreenDone();
		}
		
		if (mixScript.isMixing) {
			for(int i=0;i<liquidAnimations.Length;i++) {
				if (liquidAnimations[i] && !liquidAnimations[i].IsAnimating())
					liquidAnimations[i].PlayAnim();
			}
		}else {
			for(int i=0;i<liquidAnimations.Length;i++) {
				if (liquidAnimations[i] && liquidAnimations[i].IsAnimating())
					liquidAnimations[i].StopAnim();
			}
		}
	}
	
	void OnScreenDone () {
		if (isFinished)
			return;
		
		isFinished = true;
		GamePlayCommonGUI.instance.OnScreenDone(false);
	}
}
