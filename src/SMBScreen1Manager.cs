/*
 * Runs the egg-cracking step. The egg splits apart with tweens and a sound, and the screen
 * completes when a counter of two additions reaches zero, one from the egg and one from the dry
 * ingredients.
 */
using UnityEngine;

public class SMBScreen1Manager : MonoBehaviour {
	bool isFinished;
	public GameObject eggCrack1,eggCrack2,eggYork,fullEgg;
	public AudioSource eggCrackedSound;


	/// <summary>
	/// Starts at 2. OnEggAdded and OnDryIngredientsAdded each subtract one, and reaching exactly 0
	/// ends the screen.
	/// </summary>
	int totalStuffsToBeAdded=2;
	void Start () 
	{
		GamePlayCommonGUI.instance.ShowInstruction(Localization.Get("CHScreen2-1"));
		
		eggCrack1.SetActive(false);
		eggCrack2.SetActive(false);
		eggYork.SetActive(false);

	}
	

	internal void CrackEgg()
	{

		fullEgg.SetActive(false);
		eggCrack1.SetActive(true);
		eggCrack2.SetActive(true);
		eggYork.SetActive(true);
		if (eggCrackedSound)
		{
			eggCrackedSound.Play();
		}
		
		iTween.Defaults.easeType = iTween.EaseType.easeOutCirc;
		iTween.RotateTo(eggCrack1, new Vector3(0, 0, -30), 1);
		iTween.RotateTo(eggCrack2, new Vector3(0, 0, 30), 1);
		iTween.MoveTo(eggYork, new Vector3(-0.6F,-1.95F,0), 1);
		iTween.ScaleFrom(eggYork, Vector3.zero, 1);
		// Runs after the one-second tweens, so the shell halves are hidden only once their
		// rotation has played.
		Invoke("OnEggAdded",1.0F);
	}

	public void OnEggAdded()
	{
		totalStuffsToBeAdded-=1;

		eggCrack1.SetActive(false);
		eggCrack2.SetActive(false);
		if (totalStuffsToBeAdded==0)
		{
			OnScreenDone();
		}
	}
	public void OnDryIngredientsAdded()
	{
		totalStuffsToBeAdded-=1;
		if (totalStuffsToBeAdded==0)
		{
			OnScreenDone();
		}
	}
	
	internal void OnScreenDone()
	{
		if (isFinished)
		{
			return;
		}
		// Restores the default ease type that CrackEgg switched to easeOutCirc, since
		// iTween.Defaults is shared by later tweens.
		iTween.Defaults.easeType = iTween.EaseType.easeOutExpo;
		isFinished=true;
		GamePlayCommonGUI.instance.OnScreenDone(false);
	}
}
