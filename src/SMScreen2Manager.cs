/*
 * Runs the ice step. A single press of the push button drops 25 ice cubes from the dispenser as
 * physics bodies, each with a random tilt and a small sideways push. Then the step is reported as
 * done. The glass texture chosen earlier is applied at Start.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SMScreen2Manager : MonoBehaviour
{
	public Renderer sodaFront;
	public GameObject icecubePrefab;
	public Transform dispenserPoint;
	public GameObject pushButton;

	void Start ()
	{
		sodaFront.material.mainTexture = SodaMachineMakerManager.instance.selectedGlassTexture;
	}
	
	void OnPushButtonPressed()
	{
		// Turning off the idle tween and the collider ensures the button is handled only once per
		// visit.
		pushButton.GetComponent<TweenScale>().enabled = false;
		pushButton.GetComponent<Collider>().enabled = false;
		// ScaleFrom starts 0.1 smaller and grows back to the current scale, which reads as a
		// press.
		iTween.ScaleFrom(pushButton, pushButton.transform.localScale - new Vector3(0.1f, 0.1f, 0f), 0.5f);
		AudioManager.Play("buttons");
		
		StartCoroutine(_DispenserRoutine());
	}
	
	IEnumerator _DispenserRoutine()
	{
		yield return new WaitForSeconds(0.4f);
		
		// The first cube drops after 0.4 s and a new one every 0.1 s, so all 25 take about 2.9 s.
		for(int i = 0; i < 25; i++)
		{
			GameObject ice = Instantiate(icecubePrefab, dispenserPoint.position, Quaternion.identity) as GameObject;
			// The cube spawns at the world position first and is then parented. Its scale is set
			// after parenting so the value is relative to this object.
			ice.transform.parent = transform;
			ice.transform.localScale = new Vector3(0.35f, 0.35f, 1f);
			ice.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, UnityEngine.Random.Range(-120, 120)));
			// Gives a random sideways drift between -1 and 1 plus a strong downward impulse.
			ice.GetComponent<Rigidbody>().AddForce(new Vector3(UnityEngine.Random.Range(-1f, 1f), -10f, 0f), ForceMode.Impulse);
			AudioManager.Play("drop");
			
			yield return new WaitForSeconds(0.1f);
		}
		
		OnScreenDone();
	}
	
    private void OnScreenDone()
    {
		GamePlayCommonGUI.instance.OnScreenDone(false);
	}
}
