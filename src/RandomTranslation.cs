/*
 * While shouldTranslate is on, slides the object along X at constant speed, clamped between two
 * borders. Direction flips at a fixed interval chosen randomly between 0.5 and 2 seconds at Start.
 * Start and OnDisable both turn translation off, so another script must switch it on.
 */
using UnityEngine;

public class RandomTranslation : MonoBehaviour
{
	private float direction =-1;
	public float speed =0.2f;
	public bool shouldTranslate;
	public float X_leftBorder;
	public float X_rightBorder;

	
	// Use this for initialization
	void Start ()
	{
		shouldTranslate = false;
		// The first call runs at once and flips -1 to +1, so movement starts to the right.
		InvokeRepeating("SetDirection",0,Random.Range(0.5f,2f));
	}
	
	void SetDirection()
	{
		direction*=-1;
	}

	void Update()
	{
		if( !shouldTranslate)
		   return;

		transform.position +=new Vector3(direction* speed*Time.deltaTime,0,0);
		transform.position = new Vector3(Mathf.Clamp(transform.position.x,X_leftBorder,X_rightBorder),transform.position.y,transform.position.z);
	}

	void OnDisable()
	{
		shouldTranslate= false;
	}
}
