/*
 * Turns an object into its crushed look when it is clicked, or when it is hit by a collider whose
 * GameObject name equals toolColliderName. Either path disables the box collider, hides
 * objectToHide's renderer and shows crushedImage. When shouldUpdateCrushCount is set, the named
 * method is invoked after delay. Reset restores the uncrushed state.
 */
using UnityEngine;

public class ObjectCrushScript : MonoBehaviour
{
	public GameObject crushedImage;
	public GameObject objectToHide;
	public bool shouldUpdateCrushCount;
	public MonoBehaviour scriptToCallOnMouseDown;
	public string methodToCallOnMouseDown;
	public GameObject hammerParticle;

	public string toolColliderName;

	public float delay;
	// Use this for initialization
	void Start ()
	{
		crushedImage.SetActive(false);
	}
	
	void OnMouseDown()
	{
		AudioManager.Play("crush");
		// With the collider off, no further clicks or collisions register until Reset.
		GetComponent<BoxCollider>().enabled = false;
		objectToHide.GetComponent<Renderer>().enabled = false;
		crushedImage.SetActive(true);
		
		if(shouldUpdateCrushCount)
		{
			scriptToCallOnMouseDown.Invoke(methodToCallOnMouseDown,delay);
		}
	}

	void OnCollisionEnter(Collision other)
	{
		if(other.gameObject.name == toolColliderName)
		{
			GetComponent<BoxCollider>().enabled = false;
			crushedImage.SetActive(true);
			objectToHide.GetComponent<Renderer>().enabled = false;
			
			// Sound, particle and tool swing on collision happen only when shouldUpdateCrushCount
			// is set; otherwise the crush is silent.
			if(shouldUpdateCrushCount)
			{
				GetComponent<BoxCollider>().enabled = false;
				objectToHide.GetComponent<Renderer>().enabled = false;
				crushedImage.SetActive(true);
				AudioManager.Play("crush");
			
				scriptToCallOnMouseDown.Invoke(methodToCallOnMouseDown,delay);

				Instantiate(hammerParticle,transform.position,Quaternion.identity);

			// RotateFrom starts the tool's parent at 60 degrees on Z and animates back, so the hit
			// object needs a parent.
			iTween.RotateFrom(other.transform.parent.gameObject,new Vector3(0f,0f,60f),0.5f);
				
			}
		}
	}

	internal void Reset()
	{
		crushedImage.SetActive(false);
		objectToHide.GetComponent<Renderer>().enabled = true;
		GetComponent<BoxCollider>().enabled = true;
	}
}
