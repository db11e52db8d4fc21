/*
 * Moves sauce from bowl to spoon when an object named "SpoonTracer" enters this trigger. Over 1.5
 * seconds the bowl sauce shrinks to nothing while the spoon sauce grows back to its starting
 * scale. Painting is then switched on, and handTool is shown for the same time.
 */
using UnityEngine;
using System.Collections;

public class SauceScript : MonoBehaviour {

	public GameObject bowlSauce;
	public GameObject spoonSauce;

	public GameObject handTool;
	public MyPaintScript paintScript;

	Vector3 initialSauceScale;

	// Use this for initialization
	void Start () {
		handTool.SetActive(false);
		initialSauceScale = spoonSauce.transform.localScale;
		spoonSauce.transform.localScale = Vector2.zero;
	}
	
	void OnTriggerEnter(Collider other){
		if(other.gameObject.name == "SpoonTracer"){
			// Disabling the collider makes the scoop happen only once.
			GetComponent<Collider>().enabled = false;
			iTween.ScaleTo(bowlSauce, Vector2.zero, 1.5f);
			iTween.ScaleTo(spoonSauce, initialSauceScale, 1.5f);

			AudioManager.Play("scoop");
			StartCoroutine(ProcessHand());
		}
	}

	public void OnScreenDone(){
		GamePlayCommonGUI.instance.OnScreenDone(false);
	}

	IEnumerator ProcessHand(){
		paintScript.shouldDraw = true;
		handTool.SetActive(true);
		yield return new WaitForSeconds(1.5f);
		handTool.SetActive(false);
	}
}
