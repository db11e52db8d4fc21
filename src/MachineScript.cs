/*
 * Keeps a static flag telling whether the mouse is held on this collider.
 */
using UnityEngine;

public class MachineScript : MonoBehaviour {
	public static bool isMouseDown = false;
	
	void Start () {
	
	}
	
	void OnMouseDown () {
		isMouseDown = true;
	}
	
	void OnMouseUp () {
		isMouseDown = false;
	}
}
