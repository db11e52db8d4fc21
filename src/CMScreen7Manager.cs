/*
 * Fills a syringe while sucking is on. Each frame, value grows by speed per second, raising the
 * fill and the handle and shrinking the dough mixture, until value reaches 1 and the screen ends.
 * SuckMixture and StopSucking switch sucking and its sound; OnToolSelected swaps in the super
 * plunger and syringe.
 */
using UnityEngine;

public class CMScreen7Manager : MonoBehaviour {
	
    	bool shouldSuck;
    	public AudioSource syringeFillSFX;
    	public float speed = 0.1f;
    	public Transform syringeHandle, mixtureFill,doughMixture;
    	public GameObject normalSyringe , normalPlunger, superPlunger, superSyringe;
    	/// <summary>
    	/// Static, so it outlives this object; Start resets it to false whenever the screen loads.
    	/// </summary>
    	internal static bool isSuperToolSelected;
    	float offset, value;
	bool isFinished;

	// Use this for initialization
	void Start () {
		superPlunger.SetActive(false);
		superSyringe.SetActive(false);
		// The handle's starting height; it rises two units over a full fill, so value 0.5 puts it
		// at offset + 1.
		offset = syringeHandle.localPosition.y;
		isSuperToolSelected = false;
	}

	void Update () {
		if(isFinished)	return;
		if(!shouldSuck)	return;
		value += Time.deltaTime * speed;
		mixtureFill.localScale = new Vector3(mixtureFill.localScale.x,value,mixtureFill.localScale.z);
		syringeHandle.localPosition = new Vector3(0, value*2 + offset, 0);
		doughMixture.localScale = new Vector3(doughMixture.localScale.x,1 - value,doughMixture.localScale.z);
		if(value >= 1){
			OnScreenDone();
		}
	}

	void OnToolSelected () {
		ToolsManager.instance.HideTool();
		normalPlunger.SetActive(false);
		normalSyringe.SetActive(false);
		
		superPlunger.SetActive(true);
		superSyringe.SetActive(true);
		isSuperToolSelected = true;
	}

	internal void SuckMixture () {
		if(syringeFillSFX && !syringeFillSFX.isPlaying){
			syringeFillSFX.Play();
		}
		shouldSuck = true;
	}
	
	internal void StopSucking () {
		shouldSuck = false;
		if(syringeFillSFX && syringeFillSFX.isPlaying){
			syringeFillSFX.Stop();
		}
	}

	void OnScreenDone(){
		if(isFinished) return;
		isFinished = true;
		if(syringeFillSFX && syringeFillSFX.isPlaying){
			syringeFillSFX.Stop();
		}
		ToolsManager.instance.HideTool();
		GamePlayCommonGUI.instance.OnScreenDone(false);//pass true if you want to defer button presence
	}
}
