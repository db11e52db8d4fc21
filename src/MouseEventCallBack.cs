/*
 * Forwards mouse down and mouse up on this object's collider to named methods on two configurable
 * scripts, skipping either call when its script is unset.
 */
using UnityEngine;

public class MouseEventCallBack : MonoBehaviour {

	public string methodToInvokeOnMouseDown;
	public string methodToInvokeOnMouseUp;
	public MonoBehaviour scriptToInvokeOnMouseDown;
	public MonoBehaviour scriptToInvokeOnMouseUp;
	
	void OnMouseDown()
	{
		if(scriptToInvokeOnMouseDown)
			scriptToInvokeOnMouseDown.Invoke(methodToInvokeOnMouseDown,0);
	}
	
	void OnMouseUp()
	{
		if(scriptToInvokeOnMouseUp)
			scriptToInvokeOnMouseUp.Invoke(methodToInvokeOnMouseUp,0);
	}
}
