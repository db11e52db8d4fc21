/*
 * Runs a machine step. The player drags dough into a rectangle, which parks it on the machine and
 * arms a button. Pressing the button starts sparks, sound and animation, plus a coroutine that
 * launches five physics-driven pieces 0.8 seconds apart and lowers the dough each time. The
 * coroutine then stops everything and ends the screen. Start keeps the animator paused at speed 0
 * and the glow hidden until those steps run.
 */
using UnityEngine;
using System.Collections;

public class CMScreen3Manager : MonoBehaviour {
	
	public GameObject connoliPrefab,buttonGlow,button;
	public Transform connoliGeneratePoint;

	public AudioSource machineSFX;

	public ParticleSystem[] sparks;

	public Animator machineAnimation;

	public Transform topLeft, bottomRight;
	public GameObject dough;
	// Use this for initialization
	void Start () {
		machineAnimation.speed = 0;
		machineAnimation.transform.GetComponent<TweenPosition>().PlayForward();
		buttonGlow.GetComponent<Renderer>().enabled = false;
		buttonGlow.GetComponent<Collider>().enabled = false;

		for(int i = 0; i < sparks.Length; i ++){
			sparks[i].enableEmission = false;
		}
		button.GetComponent<TweenScale>().enabled = false;
		// Changes gravity for every rigidbody in the scene, not only the launched pieces, and it
		// is not restored here.
		Physics.gravity = new Vector3(0, -12.0f, 0);

	}
	
	public void OnMachineButtonPressed () {
		// Turns back off the glow collider that OnDoughAdded enabled.
		buttonGlow.GetComponent<Collider>().enabled = false;
		buttonGlow.GetComponent<Renderer>().enabled = true;
		for(int i = 0; i < sparks.Length; i ++){
			sparks[i].enableEmission = true;
		}

		if(machineSFX){
			machineSFX.Play();
		}
		button.GetComponent<TweenScale>().enabled = false;

		StartCoroutine(_GenerateConnoli());
	}	
	
	IEnumerator _GenerateConnoli(){
		machineAnimation.speed = 1;
		for(int i = 0; i < 5; i ++){
			Vector3 pos = connoliGeneratePoint.position +  new Vector3(0, Random.Range(-0.5f, 0.5f),Random.Range(-1f, -0.5f));
			GameObject connoli = (GameObject)Instantiate(connoliPrefab,pos,Quaternion.identity);
			// Each piece gets a random width of 0.6–0.8 and height of 1.2–1.7, then the same
			// up-right impulse with a random spin.
			connoli.transform.localScale = new Vector3(Random.Range(0.6f,0.8f), Random.Range(1.2f, 1.7f), 1);
			connoli.GetComponent<Rigidbody>().AddForce(new Vector3(2.5f,4.8f, 0), ForceMode.Impulse);
			connoli.GetComponent<Rigidbody>().AddTorque(new Vector3(0,0, Random.Range(-60f, 60f)));
			AudioManager.Play("swipe2");
			connoli.transform.parent = transform;
			// Five steps of 0.15 lower the dough by 0.75 in total.
			dough.transform.position -= new Vector3(0, 0.15f, 0);
			yield return new WaitForSeconds(0.8f);
		}
	
		yield return new WaitForSeconds(0.5f);
		if(machineSFX && machineSFX.isPlaying){
			machineSFX.Stop();
		}
		
		machineAnimation.speed = 0;
		for(int i = 0; i < sparks.Length; i ++){
			sparks[i].enableEmission = false;
		}
		GamePlayCommonGUI.instance.OnScreenDone(true);		
    }

	  internal void OnDoughAdded () {
		if(IsInsideMixingArea(dough.transform)){
			dough.GetComponent<MakeObjectDraggable>().moveToInitialPos = false;
			dough.GetComponent<Collider>().enabled = false;
			dough.transform.parent  = machineAnimation.transform;
			AudioManager.Play("swipe");
			iTween.Defaults.easeType = iTween.EaseType.easeInBack;
			iTween.MoveTo(dough,new Vector3(-0.6f,3.2f,0f),0.2f);
			button.GetComponent<TweenScale>().enabled = true;
			buttonGlow.GetComponent<Collider>().enabled = true;
			GamePlayCommonGUI.instance.instructionText.text = "Tap button to start machine";
		}
	}
		
	/// <summary>
	/// Treats topLeft and bottomRight as corners of an axis-aligned box with y increasing upward; a
	/// point exactly on an edge counts as outside.
	/// </summary>
	bool IsInsideMixingArea (Transform go) {
		if(go.position.x > topLeft.position.x){
			if(go.position.x < bottomRight.position.x){
				if(go.position.y < topLeft.position.y){
					if(go.position.y > bottomRight.position.y){
						return true;
					}
				}
			}
		}
		return false;
    }
}
