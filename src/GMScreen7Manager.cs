using UnityEngine;

/// <summary>
/// Pouring screen: tilting the bowl past pouringAngle moves the mix from the bowl into the machine,
/// and the screen ends once the transfer is complete.
/// </summary>
public class GMScreen7Manager : MonoBehaviour {
	[SerializeField] GameObject bowl;
	public Renderer iceCreamMix;
	public Renderer machineMix;
	public float pouringAngle;
	public Transform bowlMixturePivot;
	public Transform machineMixture;
	public GameObject milkPour;
	public AudioSource pourSFX;
	
	public GameObject normalMachine;
	public GameObject supermachine;
	
	/// <summary>
	/// Static so the next screen can read which machine was chosen after this scene object is gone;
	/// Start resets it to false.
	/// </summary>
	internal static bool isSuperMachineActive;							//For next screen
	
	float factor = 0;
	
	private bool isFinished;
	
	void Start () {
		isSuperMachineActive = false;
		supermachine.SetActive(false);
		
		milkPour.GetComponent<Renderer>().material.SetColor("_TintColor", GelatoMakerMangerScript.instance.currentSelectedColor);
		iceCreamMix.material.SetColor("_TintColor", GelatoMakerMangerScript.instance.currentSelectedColor);
		machineMix.material.SetColor("_TintColor", GelatoMakerMangerScript.instance.currentSelectedColor);
		
		// The machine mixture starts empty; its Y scale rises from 0 to 1 while the bowl mixture
		// falls from 1 to 0.
		machineMixture.localScale = new Vector3 (1, 0, 1);
		
		GamePlayCommonGUI.instance.tiltDeviceHelp.SetActive(true);
	}
	
	//Mouse left up event does not work properly on a tilted device.
	void FixedUpdate () {
		if (isFinished)
			return;
		
		// Euler angles read 0 to 360; as a signed angle a tilt the other way stays below pouringAngle.
		if (Mathf.DeltaAngle(0, bowl.transform.eulerAngles.z) > pouringAngle) {
			if (GamePlayCommonGUI.instance.tiltDeviceHelp.activeSelf) {
				GamePlayCommonGUI.instance.tiltDeviceHelp.SetActive(false);
			}
			
			if (factor >= 1) {
				//If there is a pour SFX that is running - stop it
				if (pourSFX && pourSFX.isPlaying)
					pourSFX.Stop();
				
				OnScreenDone();
				return;
			}	
			
			if (!milkPour.activeSelf) {
				milkPour.SetActive(true);
			}
			// At 0.5 per second a full pour takes about two seconds of tilt, and pausing the tilt
			// keeps the progress made so far.
			factor += (Time.deltaTime * 0.5f);
			bowlMixturePivot.localScale = new Vector3(1, 1 - factor , 1);
			machineMixture.localScale = new Vector3(1, factor , 1);
			
			//Pouring mix in the ice cream machine
			if (pourSFX && !pourSFX.isPlaying)
				pourSFX.Play();
			
		}else {
			milkPour.SetActive(false);
			//Stop the sfx - if it is running
			if (pourSFX && pourSFX.isPlaying)
				pourSFX.Stop();
		}
	}
	
	/// <summary>
	/// Switches to the super machine, and GMScreen8Manager picks up the flag to show the same
	/// machine.
	/// </summary>
	void OnToolClicked () {
		ToolsManager.instance.HideTool();
		normalMachine.SetActive(false);
		supermachine.SetActive(true);
		isSuperMachineActive = true;
	}
	
	void OnScreenDone () {
		if (isFinished)
			return;
			
		isFinished = true;
		milkPour.SetActive(false);
		ToolsManager.instance.HideTool();
		GamePlayCommonGUI.instance.OnScreenDone(false);
	}
}
