/*
 * Animates a syringe drawing up the mixture. SuckMixture and StopSucking switch a flag, and while
 * the flag is set Update grows a progress value from 0 toward 1 that drives four transforms at
 * once. When progress reaches 1, OnScreenDone hides the syringe group and reports the screen
 * finished to GamePlayCommonGUI. If CMScreen7Manager.isSuperToolSelected is already set at Start,
 * the super syringe visuals replace the normal ones and the tool is hidden shortly after.
 */
using UnityEngine;
using System.Collections;

public class CMScreen8Manager : MonoBehaviour {

	private bool shouldSuck;
	public AudioSource syringeEjectSFX;
	public Transform syringeHandle;


	public Transform syringeMixtureFill;
	public Transform connoliMixture;
	public Transform syringeMix;
	public float speed = 0.1f;

	public GameObject normalSyringe;
	public GameObject normalPlunger;
	public GameObject superPlunger;
	public GameObject superSyringe;

	private float offset;
	private float value;
	private bool isToolActive;
	private bool isFinished = false;

	void Start () {
		// The handle's starting height is kept so Update can move it relative to where it was
		// placed in the scene.
		offset = syringeHandle.localPosition.y;
		syringeMix.localScale = new Vector3 (syringeMix.localScale.x, 0, syringeMix.localScale.z);
		connoliMixture.localScale = new Vector3 (0, 0, syringeMixtureFill.localScale.z);


		if (CMScreen7Manager.isSuperToolSelected) {
			normalPlunger.SetActive (false);
			normalSyringe.SetActive (false);
			superPlunger.SetActive (true);
			superSyringe.SetActive (true);
			
			StartCoroutine (checkForTool());
		}
	}
	
	
	/// <summary>
	/// Waits 0.1 s before hiding the tool, and checks the flag again at that point.
	/// </summary>
	IEnumerator checkForTool() {
		yield return new WaitForSeconds (0.1f);
		if (CMScreen7Manager.isSuperToolSelected) {
			ToolsManager.instance.HideTool();
		}
	}
	
	void Update(){

		if (isFinished) {
			return;
		}
		if (!shouldSuck) {
			return;
		}
		else{
			// Progress is time-based and keeps its value while paused: with speed 0.1 it takes 10
			// s of held sucking to go from 0 to 1.
			value += Time.deltaTime * speed;
			connoliMixture.localScale = new Vector3 (value, value, connoliMixture.localScale.z);
			syringeMix.localScale = new Vector3 (syringeMix.localScale.x, value + 0.05f, syringeMix.localScale.z);
			// The handle drops 2.5 units per unit of progress, so at value 0.4 it sits at offset -
			// 1.0. At the same time the fill shrinks to 1 - value and syringeMix grows to value +
			// 0.05.
			syringeHandle.localPosition = new Vector3 (0, offset - (value * 2.5f), 0);
			syringeMixtureFill.localScale = new Vector3 (syringeMixtureFill.localScale.x, 1 - value, syringeMixtureFill.localScale.z);

			if (value >= 1) {
				OnScreenDone();
			}
		}
	}

	internal void SuckMixture(){
		shouldSuck = true;
		if(syringeEjectSFX && !syringeEjectSFX.isPlaying){
			syringeEjectSFX.Play();
		}
	}
	internal void StopSucking(){
		shouldSuck = false;
		if(syringeEjectSFX && syringeEjectSFX.isPlaying){
			syringeEjectSFX.Stop();
		}
	}

	void OnToolSelected(){
		ToolsManager.instance.HideTool();
		normalPlunger.SetActive (false);
		normalSyringe.SetActive (false);
		superPlunger.SetActive (true);
		superSyringe.SetActive (true);
		isToolActive = true;
	}

	/// <summary>
	/// The isFinished guard makes repeated calls harmless, and once it is set Update also stops
	/// advancing.
	/// </summary>
	void OnScreenDone(){
		if (isFinished) {
			return;		
		}
		isFinished = true;
		// stop eject SFX
		if(syringeEjectSFX && syringeEjectSFX.isPlaying){
			syringeEjectSFX.Stop();
		}

		syringeHandle.parent.gameObject.SetActive (false);
			
		ToolsManager.instance.HideTool ();
		GamePlayCommonGUI.instance.OnScreenDone (false);
	}

}
