/*
 * Enables this object's SimpleMove and SimpleRotateScale only while it is pressed. After each
 * frame's updates, it caps the object's scale between 0.4 and 1.5 times its scale at Start.
 */
using UnityEngine;

public class PinchZoomScript : MonoBehaviour
{
	private Vector3 initialScale;
    private Vector3 minScale;
    private Vector3 maxScale;
	private SimpleMove myMoveScript;
	private SimpleRotateScale myRotateAndScaleScript;
	private bool takeInput = true;
	
	// Use this for initialization
	void Start ()
	{
		myMoveScript = GetComponent<SimpleMove>();
		myRotateAndScaleScript = GetComponent<SimpleRotateScale>();
		if(myMoveScript)
			myMoveScript.enabled = false;
		if(myRotateAndScaleScript)
			myRotateAndScaleScript.enabled = false;
		
		initialScale = transform.localScale;
		minScale = 0.4f*initialScale;
		// Example: an initial scale of 2 gives limits of 0.8 and 3.
		maxScale = 1.5f*initialScale;
		
		print(initialScale);
		print(minScale);
		print(maxScale);
	}
	
	void OnMouseDown()
	{
		if(myMoveScript)
			myMoveScript.enabled = true;
		if(myRotateAndScaleScript)
			myRotateAndScaleScript.enabled = true;
	}
	
	void OnMouseUp()
	{
		if(myMoveScript)
			myMoveScript.enabled = false;
		if(myRotateAndScaleScript)
			myRotateAndScaleScript.enabled = false;
	}
	
	void LateUpdate()
	{
		// A snap happens only when both x and y are past a limit; one axis past alone is left as
		// is.
		if(transform.localScale.x <= minScale.x)
        {
            if(transform.localScale.y <= minScale.y)
            {
                // Assigns all three axes, so z also returns to its limit.
                transform.localScale = minScale;
            }
		}
        if(transform.localScale.x >= maxScale.x)
        {
            if(transform.localScale.y >= maxScale.y)
            {
                transform.localScale = maxScale;
            }
		}
	}
}
