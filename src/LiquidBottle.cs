/*
 * Fills a target liquid by growing its Y scale while the bottle holder is tilted past
 * pouringAngle, showing a pour image and playing a sound during the pour. Start saves the target's
 * authored height as the goal, collapses it to zero, and shows a tilt hint one second later. When
 * the goal height is reached, the bottle deactivates itself and invokes the named finishing method
 * on another script.
 */
using UnityEngine;

public class LiquidBottle : MonoBehaviour
{
	public AudioSource pouringSound;
	public Transform liquidHolder;
	public GameObject liquidImage;
	public Transform targetLiquid;
	public float fillingSpeed = 1f;
	public float pouringAngle = 90f;
	internal bool isPouring;
	
	public MonoBehaviour scriptToCallWhenFinished;
	public string methodToCallWhenFinished;

	private float targetLiquidMaxHeight;
	private float currentHeight;
	private bool isCompleted;
	
	// Use this for initialization
	void Start ()
	{
		targetLiquidMaxHeight = targetLiquid.localScale.y; 
		targetLiquid.localScale = new Vector3(targetLiquid.localScale.x,0,targetLiquid.localScale.z);

		// The hint is hidden again by the first tick that pours.
		Invoke("ShowTiltHelp",1f);
	}
	
	void ShowTiltHelp()
	{
		GamePlayCommonGUI.instance.tiltDeviceHelp.SetActive(true);
	}

	void FixedUpdate()
	{
		if(isCompleted) return;
		// localEulerAngles.z lies in 0 to 360; read signed, a tilt the other way stays below pouringAngle.
		if(Mathf.DeltaAngle(0, liquidHolder.localEulerAngles.z) > pouringAngle)
		{
			if(GamePlayCommonGUI.instance.tiltDeviceHelp.activeSelf)
				GamePlayCommonGUI.instance.tiltDeviceHelp.SetActive(false);
			liquidImage.SetActive(true);
			isPouring = true;
			// Example: with fillingSpeed 1 and a goal height of 2, about 2 seconds of tilt fill
			// it.
			currentHeight +=fillingSpeed*Time.deltaTime;
			targetLiquid.localScale = new Vector3(targetLiquid.localScale.x,currentHeight,targetLiquid.localScale.z);
			
			if(pouringSound && !pouringSound.isPlaying)
				pouringSound.Play();
			
		}else{
			if(pouringSound)
				pouringSound.Stop();
			liquidImage.SetActive(false);
			isPouring = false;
		}
		
		// Checked every tick, even when not pouring; isCompleted makes FillingDone run only once.
		if(targetLiquid.localScale.y >= targetLiquidMaxHeight)
		{
			liquidImage.SetActive(false);
			isCompleted=true;
			FillingDone();
		}
	}

	
	void OnMouseUp()
	{
		if(isCompleted)
		{
			gameObject.SetActive(false);
		}
	}
	
	void FillingDone()
	{
		if(pouringSound)
			pouringSound.Stop();
		
		gameObject.SetActive(false);
		if(scriptToCallWhenFinished != null)
		{
			scriptToCallWhenFinished.Invoke(methodToCallWhenFinished,0);
		}
	}
}
