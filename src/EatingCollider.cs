/*
 * Handles the eating phase. The collider starts disabled and PrepareScreenForEating enables it;
 * each click on it then adds a bite made of two masks plus a short particle effect.
 * EatAgainButtonClicked removes the bites by destroying the mask children.
 */
using UnityEngine;

public class EatingCollider : MonoBehaviour {

	public static EatingCollider instance;
	public Transform maskContainer;
	public GameObject eatingMaskPrefab;
	public GameObject eatingMask2Prefab;
	public GameObject eatingParticlePrefab;
	public GameObject screenParticlePrefab;

	void Awake () {
		instance = this;
		// Disabled so clicks do nothing until PrepareScreenForEating runs.
		GetComponent <BoxCollider>().enabled = false;
	}
	
	public void EatAgainButtonClicked() {
		
		ShowScreenEffects();
		
		// Destroy takes effect at the end of the frame, so childCount and the child indices stay
		// stable while this loop runs.
		for (int i = 0; i < maskContainer.childCount; i++) {
			GameObject child = maskContainer.GetChild (i).gameObject;
			if (child.CompareTag ("Eating Mask")) {
				Destroy (child);		
			}
		}
	}

	private void ShowScreenEffects() {
		Instantiate(screenParticlePrefab, new Vector3(0, 0, -1), Quaternion.identity);
		ElationManager.instance.Invoke ("ShowElationParticles", 0.25f);
		AudioManager.Play ("elation");
	}
	
	public void PrepareScreenForEating () {
		
		ShowScreenEffects();
		
		DecorationScreenScript.instance.DisableAllToppingCollider ();
		// On a drinking screen the collider stays off, so clicks never add bites.
		if (ScreenManager.instance.isDrinkingScreen == false) {
			GetComponent <BoxCollider>().enabled = true;
		}
	}

	private void OnMouseDown () {
		AudioManager.Play ("eat");
		Vector3 currentPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		// Both masks use this one random angle, so they stay aligned with each other.
		Vector3 currentAngle = new Vector3(Random.Range(0f, 360f), 90, -90);
		GameObject eatingMask = Instantiate(eatingMaskPrefab) as GameObject;
		eatingMask.transform.parent = maskContainer;
		eatingMask.transform.localPosition = currentPosition;
		eatingMask.transform.localEulerAngles = currentAngle;
		
		eatingMask = Instantiate(eatingMask2Prefab) as GameObject;
		eatingMask.transform.parent = maskContainer;
		eatingMask.transform.localPosition = currentPosition;
		eatingMask.transform.localEulerAngles = currentAngle;
		
		GameObject effect = Instantiate(eatingParticlePrefab) as GameObject;
		effect.transform.localPosition = currentPosition;
		// The particle object is removed after 3 s.
		Destroy (effect, 3);
	}
}
