using UnityEngine;

/// <summary>
/// Coats a dragged object: while it is moving inside the topLeft and bottomRight box, its tint
/// fades, and at full coat the callback is invoked once.
/// </summary>
public class DragAndCoatScript : MonoBehaviour {
	public GameObject
		correctImage;
	public Transform
		topLeft, bottomRight;				//The coating area
	public MonoBehaviour
		scriptToCallWhenDone;
	public string
		methodToCallWhenDone;
	
	public AudioSource coatSFX;
	
	MakeObjectDraggable dragScript;
	Color
		col;
	float
		factor;
	bool isCoatingDone;
	
	void Start () {
		dragScript = GetComponent<MakeObjectDraggable>();
		correctImage.transform.localScale = Vector3.zero;
		
		col = GetComponent<Renderer>().material.GetColor("_TintColor");
	}
	
	void LateUpdate () {
		if (isCoatingDone)
			return;
		
		if (IsInsideMixingArea(transform) && dragScript.isMoving) {
			// At 0.25 per second, about four seconds of dragging inside the area finishes the
			// coat.
			factor += Time.deltaTime * 0.25f;
			col.a = 1 - factor;
			GetComponent<Renderer>().material.SetColor("_TintColor", col);
			
			if (coatSFX && !coatSFX.isPlaying)
				coatSFX.Play();
			
			if (factor >= 1) {
				iTween.ScaleTo(correctImage, new Vector3 (2, 0.3f, 1), 1);
				scriptToCallWhenDone.Invoke (methodToCallWhenDone, 0);
				AudioManager.Play("tempSound");
				isCoatingDone = true;
				if (coatSFX && coatSFX.isPlaying) coatSFX.Stop();
			}
		}
	}
	
	//Check and see if the given snack is inside the cooking utensil
	//This works only for objects which has the own pivot at down center
	bool IsInsideMixingArea (Transform go) {
		// Strict comparisons are used, so a position exactly on an edge counts as outside; this
		// assumes topLeft is above and to the left of bottomRight.
		if (go.position.x > topLeft.position.x) {
			if (go.position.x < bottomRight.position.x) {
				if (go.position.y < topLeft.position.y) {
					if (go.position.y > bottomRight.position.y) {
						return true;
					}
				}
			}
		}
		
		return false;
	}
	
	//called from MakeObjectDraggable.cs
	internal void OnNotDragging () {
		if (coatSFX && coatSFX.isPlaying)
			coatSFX.Stop();
	}
}
