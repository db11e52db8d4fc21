using UnityEngine;
using System.Collections;

/// <summary>
/// Churning screen: holding the machine fades the mix out and the ice cream in, and the screen ends
/// once alpha reaches 1.
/// </summary>
public class GMScreen8Manager : MonoBehaviour {
	public static GMScreen8Manager instance = null;
	
	public PackedSprite icemachineHandle;
	[SerializeField] PackedSprite iceCubes;
	public Renderer iceCreamMix;
	public Renderer[] icecreamRenderers;
	public float speed;
	public GameObject normalMachine;
	public GameObject supermachine;
	public AudioSource machineSFX;
	
	public static bool isSuperMachineActive;				//For the next screen
	private Color icecreamColor;
	private float alpha;
	private bool isFinished;
	
	void Start () {
		instance = this;
		
		icecreamColor = GelatoMakerMangerScript.instance.currentSelectedColor;
		iceCreamMix.material.SetColor("_TintColor", icecreamColor);
		
		for (int i = 0; i < icecreamRenderers.Length; i++) {
			icecreamRenderers[i].material.color = new Color (icecreamColor.r,icecreamColor.g,icecreamColor.b,0);
		}
		
		// Delayed briefly so the machine choice is applied after other Start methods have run.
		StartCoroutine(SetTool());
	}
	
	IEnumerator SetTool(){
		yield return new WaitForSeconds(0.01f);
		
		if (GMScreen7Manager.isSuperMachineActive) {
			supermachine.SetActive(true);
			normalMachine.SetActive(false);
			ToolsManager.instance.HideTool();
		}else {
			supermachine.SetActive(false);
			normalMachine.SetActive(true);
		}
	}
	
	void Update () {
		if (isFinished)
			return;
		
		if (MachineScript.isMouseDown) {
			
			if (alpha >= 1) {
				//If there is a machine SFX that is running - stop it
				if (machineSFX && machineSFX.isPlaying)
					machineSFX.Stop();
				
				OnScreenDone();
				return;
			}	
			
			// Frame time, so progress is the same at any frame rate; with speed 1 it takes a second
			// of holding.
			alpha += Time.deltaTime * speed;
			icemachineHandle.DoAnim();
			iceCubes.DoAnim();
			for (int i = 0; i < icecreamRenderers.Length; i++) {
				icecreamRenderers[i].material.color = new Color (icecreamColor.r,icecreamColor.g,icecreamColor.b,alpha);
			}
			// The mix fades out as the ice cream fades in, so their alphas always add up to 1.
			iceCreamMix.material.SetColor("_TintColor", new Color (icecreamColor.r,icecreamColor.g,icecreamColor.b,1 - alpha));
			
			if (machineSFX && !machineSFX.isPlaying)
				machineSFX.Play();
			
		}else if (!MachineScript.isMouseDown) {
			//Stop the sfx - if it is running
			if (machineSFX && machineSFX.isPlaying)
				machineSFX.Stop();
			
			icemachineHandle.StopAnim();
			iceCubes.StopAnim();
		}
	}
	
	public void OnToolClicked () {
		normalMachine.SetActive(false);
		supermachine.SetActive(true);
		ToolsManager.instance.HideTool();
		isSuperMachineActive = true;
	}
	
	void OnScreenDone () {
		if (isFinished)
			return;
		
		isFinished = true;
		
		ToolsManager.instance.HideTool();
		
		//If there is a machine SFX that is running - stop it
		if (machineSFX && machineSFX.isPlaying)
			machineSFX.Stop();
		
		GamePlayCommonGUI.instance.OnScreenDone(true);
	}
}
