/*
 * Fills a sauce container as the player tilts the bottle past pouringAngle, scaling the liquid's
 * height from zero up to its authored scale. One completed fill and one call to
 * OnDryIngredientsAdded bring the counter to zero and end the screen.
 */
using UnityEngine;

public class SMBScreen5Manager : MonoBehaviour {

	bool isFinished;

	public GameObject sauceBottle,saucePourImage;
	public float pouringAngle,fillingSpeed;
	float targetSauceMaxHeight;
	public Transform targetLiquidSauce;
	public AudioSource liquidPourSound;
	
	float currentHeight;
	
	int totalStuffsToBeAdded=2;

	void Start () 
	{

		GamePlayCommonGUI.instance.ShowInstruction(Localization.Get("CHScreen2-1"));
		// The authored y scale is saved as the full height before it is collapsed to zero.
		targetSauceMaxHeight = targetLiquidSauce.localScale.y;

		targetLiquidSauce.localScale = new Vector3 (targetLiquidSauce.localScale.x,0.0F ,targetLiquidSauce.localScale.z);
	}

	void FixedUpdate()
	{
		if (totalStuffsToBeAdded == 0)
		{
			OnScreenDone();
			return;
		}
		// The activeSelf check stops pouring once the bottle has been hidden after a full fill.
		if (Mathf.DeltaAngle(0, sauceBottle.transform.localEulerAngles.z) > pouringAngle && sauceBottle.activeSelf ) 
		{
			saucePourImage.SetActive(true);
			// Inside FixedUpdate, Time.deltaTime returns the fixed timestep. For example, a full
			// height of 1 with fillingSpeed 0.5 fills in two seconds.
			currentHeight += fillingSpeed * Time.deltaTime;
			targetLiquidSauce.localScale = new Vector3 (targetLiquidSauce.localScale.x,currentHeight ,targetLiquidSauce.localScale.z);
			if (liquidPourSound && !liquidPourSound.isPlaying)
			{
				liquidPourSound.Play();
			}
			// currentHeight can step slightly past the maximum on the last tick before the fill
			// counts as done.
			if (targetLiquidSauce.localScale.y >= targetSauceMaxHeight)
			{
				currentHeight = 0.0F;
				saucePourImage.SetActive(false);
				sauceBottle.SetActive(false);
				totalStuffsToBeAdded-=1;
				if (liquidPourSound && liquidPourSound.isPlaying)
				{
					liquidPourSound.Stop();
				}
				print("milk added");
			}
		}
		else 
		{			
			if(liquidPourSound && liquidPourSound.isPlaying)
			{
				liquidPourSound.Stop();
			}
			saucePourImage.SetActive(false);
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
		isFinished=true;
		GamePlayCommonGUI.instance.OnScreenDone(false);
	}
}
