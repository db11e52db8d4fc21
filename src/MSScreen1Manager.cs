/*
 * Runs a screen where two ingredients are added, a cracked egg and poured water. A counter starts
 * at 2 and drops once for each, and the screen ends when it reaches 0. The water level grows while
 * the bottle is tilted past pouringAngle and stops at the height the water object had in the
 * scene.
 */
using UnityEngine;

public class MSScreen1Manager : MonoBehaviour {
	private bool isFinished;

	public GameObject eggCrack1;
	public GameObject eggCrack2;
	public GameObject eggYork;
	public GameObject fullEgg;
	public GameObject waterBottle;
	public GameObject waterPourImage;
	public float pouringAngle;
	public float fillingSpeed;
	float targetWaterMaxHeight;
	
	public Transform targetLiquidWater;
	public AudioSource liquidPourSound, eggCrackedSound;
	
	public PackedSprite waterAnimation;
	
	
	private float currentHeight;
	private int totalStuffsToBeAdded = 2;
	void Start () {
		GamePlayCommonGUI.instance.ShowInstruction(Localization.Get("CHScreen2-1"));
		eggCrack1.SetActive(false);
		eggCrack2.SetActive(false);
		eggYork.SetActive(false);
		// The scene's y scale is kept as the full level before the water is shrunk to empty.
		targetWaterMaxHeight = targetLiquidWater.localScale.y;
		targetLiquidWater.localScale = new Vector3 (targetLiquidWater.localScale.x, 0, targetLiquidWater.localScale.z);
	}
	
	internal void CrackEgg () {
		fullEgg.SetActive(false);
		eggCrack1.SetActive(true);
		eggCrack2.SetActive(true);
		eggYork.SetActive(true);
		if (eggCrackedSound) eggCrackedSound.Play();
		// This changes iTween's default ease for later tweens that do not name their own.
		iTween.Defaults.easeType = iTween.EaseType.easeOutCirc;
		iTween.RotateTo(eggCrack1, new Vector3(0,0,-30), 1);
		iTween.RotateTo(eggCrack2, new Vector3(0,0,30), 1);
		iTween.MoveTo(eggYork, new Vector3(-0.6f,-1.95f,0), 1);
		iTween.ScaleFrom(eggYork, Vector3.zero, 1);
		iTween.RotateFrom(eggYork, new Vector3(0,0,180), 1);
		//Egg yolk added
		Invoke ("OnEggAdded", 1);
	}
	
	/// <summary>
	/// Invoked one second after the crack, matching the one-second tweens; the shell halves are
	/// hidden at that point.
	/// </summary>
	public void OnEggAdded () {
		totalStuffsToBeAdded--;
		eggCrack1.SetActive(false);
		eggCrack2.SetActive(false);
		if (totalStuffsToBeAdded == 0)
			OnScreenDone();
	}
	
	void FixedUpdate () {
		if (isFinished)
			return;
		
		// DeltaAngle gives a signed angle, so a local z of 300 reads as -60 and does not pour.
		// Once the water is full the bottle is deactivated, which stops any further pouring.
		if (Mathf.DeltaAngle(0, waterBottle.transform.localEulerAngles.z) > pouringAngle && waterBottle.activeSelf) {
			waterPourImage.SetActive(true);
			// With fillingSpeed 0.5 and a full height of 1, filling takes two seconds of tilt.
			currentHeight += fillingSpeed * Time.deltaTime;
			targetLiquidWater.localScale = new Vector3 (targetLiquidWater.localScale.x, currentHeight, targetLiquidWater.localScale.z);
			
			if (liquidPourSound && !liquidPourSound.isPlaying)
				liquidPourSound.Play();
			
			//Water is being poured - play the water toy animation
			if (waterAnimation && !waterAnimation.IsAnimating())
				waterAnimation.DoAnim();
			
			if (targetLiquidWater.localScale.y >= targetWaterMaxHeight) {
				
				currentHeight = 0;
				waterPourImage.SetActive(false);
				waterBottle.SetActive(false);
				totalStuffsToBeAdded--;
				
				//Stop water pour sfx - if it is running
				if (liquidPourSound && liquidPourSound.isPlaying)
					liquidPourSound.Stop();
					
				//Stop water anim
				if (waterAnimation && waterAnimation.IsAnimating())
					waterAnimation.StopAnim();
					
				if (totalStuffsToBeAdded == 0)
					OnScreenDone();
				
				print ("water added");
			}
		}else {
			if (liquidPourSound && liquidPourSound.isPlaying)
				liquidPourSound.Stop();
			
			waterPourImage.SetActive(false);
			
			//Stop water anim - if it is running
			if (waterAnimation && waterAnimation.IsAnimating())
				waterAnimation.StopAnim();
		}
	}

	internal void OnScreenDone () {
		if (isFinished)
			return;
		isFinished = true;
		GamePlayCommonGUI.instance.OnScreenDone(false);
	}
}
