/*
 * Switches the floating elements' translation to follow the mixer's isMixing flag each frame. It
 * completes the screen once, when the mixer reports that mixing has finished.
 */
using UnityEngine;

public class SMBScreen6Manager : MonoBehaviour {


	public RandomTranslation[] elementTranslationScript;
	public IngredientMixingScreen mixScript;
	bool isFinished;
	void Start()
	{
	}
	void LateUpdate()
	{
		if (isFinished) {
			return;
		}
		if (mixScript.isMixingFinished) {
			OnScreenDone ();
		}
		if (mixScript.isMixing) 
		{
			for (int i=0;i<elementTranslationScript.Length;i++)
			{
				elementTranslationScript[i].shouldTranslate = true;
			}
			
		}
		else
		{
			for (int i=0;i<elementTranslationScript.Length;i++)
			{
				elementTranslationScript[i].shouldTranslate = false;
			}
		}
	}
	void OnScreenDone()
	{
		// Makes repeat calls do nothing, so GamePlayCommonGUI.OnScreenDone is reached at most
		// once.
		if (isFinished)
		{
			return;
		}
		isFinished = true;
		GamePlayCommonGUI.instance.OnScreenDone(false);
	}
}
