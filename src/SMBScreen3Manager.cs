/*
 * Mirrors the mixer's state each frame. While it mixes, the floating elements translate and the
 * dough rotates; otherwise they stop. Once mixing finishes the screen completes a single time.
 * Both the mix and the dough are tinted with the chosen flavor color at start.
 */
using UnityEngine;

public class SMBScreen3Manager : MonoBehaviour {

	public RandomTranslation[] elementTranslationScript;
	public IngredientMixingScreen mixScript;
	public RotationScript doughRotationScript;
	public Renderer flavorMix;
	public Renderer finalDough;
	bool isFinished;
	void Start () {
	
		flavorMix.material.SetColor("_TintColor",SpaghettiMakerManagerScript.instance.currentSelectedColor);
		finalDough.material.SetColor("_TintColor",SpaghettiMakerManagerScript.instance.currentSelectedColor);
	}

	/// <summary>
	/// LateUpdate runs after every Update in the frame, so it sees mixer flags set during this
	/// frame.
	/// </summary>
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
			doughRotationScript.rotate = true;
			
		}
		else
		{
			for (int i=0;i<elementTranslationScript.Length;i++)
			{
				elementTranslationScript[i].shouldTranslate = false;
			}
			doughRotationScript.rotate = false;
		}
	}
	void OnScreenDone()
	{
		if (isFinished)
		{
			return;
		}
		isFinished = true;
		GamePlayCommonGUI.instance.OnScreenDone(false);
	}
}
