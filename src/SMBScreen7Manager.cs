/*
 * Tilts a sauce bowl from the device accelerometer. Past 60 degrees it pours, shrinking the sauce
 * in the bowl while the plate's sauce grows. The screen ends after three collisions counted
 * through MeatballScript.
 */
using UnityEngine;

public class SMBScreen7Manager : MonoBehaviour {

	public Transform bowlTransform;
	internal bool isTiltingOn;
	public ScreenOrientation screenOrientation = ScreenOrientation.Portrait;
	public float maximumAngle = 90;
	public float minimumAngle;
	public float speed = 2;

	public Renderer[] spaghetti;
	public GameObject saucePourAnimation;

	public Transform sauceInBowl,sauceInPlate;

	float currentAngle,tiltValue,targetAngle;
	/// <summary>
	/// Share of sauce left in the bowl, starting at 1. It drops by 0.5 per second while pouring, so
	/// the transfer takes about two seconds.
	/// </summary>
	private float factor = 1F;
	int count;
	bool isFinished;
	void Start () {
		saucePourAnimation.SetActive(false);
		isTiltingOn = true;
		
		for (int i=0;i<spaghetti.Length;i++)
		{
			spaghetti[i].material.color = SpaghettiMakerManagerScript.instance.currentSelectedColor;
		}
		GamePlayCommonGUI.instance.tiltDeviceHelp.SetActive(true);
	
		// Physics.gravity is a global setting and is not restored by this script.
		Physics.gravity = new Vector3(0,-30,0);
	}
	
	void Update () 
	{
		if(!isTiltingOn)
		{
			return;
		}
		
		if (Mathf.DeltaAngle(0, bowlTransform.localEulerAngles.z) > 60) 
		{
			if (GamePlayCommonGUI.instance.tiltDeviceHelp.activeSelf)
			{
				GamePlayCommonGUI.instance.tiltDeviceHelp.SetActive(false);
			}
			saucePourAnimation.SetActive(true);
			factor-=Time.deltaTime*0.5F;
		}
		else
		{
			saucePourAnimation.SetActive(false);
		}
		
		tiltValue = -Input.acceleration.x;
		
		// Example: with maximumAngle 90, speed 2 and a tilt of 0.1, the target is 90*0.1*2*3 = 54.
		// A tilt of 0.2 gives 108, which is clamped to 90.
		targetAngle = maximumAngle*tiltValue*speed*3;
		targetAngle = Mathf.Clamp(targetAngle,minimumAngle,maximumAngle);
		// Lerping by 2*deltaTime eases the bowl toward the target instead of snapping to it.
		currentAngle = Mathf.Lerp(currentAngle, targetAngle, 2 * Time.deltaTime);
		bowlTransform.localEulerAngles = new Vector3(bowlTransform.localEulerAngles.x,bowlTransform.localEulerAngles.y, currentAngle);
		// Once factor falls below zero, the scales stop updating and keep their last values.
		if (factor >=0)
		{
			sauceInBowl.localScale = new Vector3(sauceInBowl.localScale.x,factor,1);
			sauceInPlate.localScale = new Vector3(sauceInPlate.localScale.x,1-factor,1);
		}
	}
	
	internal void UpdateCount()
	{
		count++;
		if (count >=3)
		{
			OnScreenDone();
		}
	}	
	
	public void OnScreenDone()
	{
		if (isFinished)
		{
			return;
		}
		bowlTransform.gameObject.SetActive(false);
		isFinished=true;
		GamePlayCommonGUI.instance.OnScreenDone(false);
	}

}
