/*
 * Watches an IngredientMixingScreen in LateUpdate. While it reports mixing, every assigned liquid
 * animation is kept playing; otherwise they are stopped. Once mixing is reported finished, the
 * screen completes once without an elation and the loop returns early from then on.
 */
using UnityEngine;

public class GMScreen2Manager : MonoBehaviour {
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
			for(int i = 0; i < liquidAnimations.Length; i++)
			{
				if(liquidAnimations[i] && !liquidAnimations[i].IsAnimating()) {
					liquidAnimations[i].PlayAnim();
				}
			}
		}
		else {
			for(int i = 0; i < liquidAnimations.Length; i++)
			{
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
