/*
 * After four calls to UpdateStickCoatingCount, the screen ends.
 */
using UnityEngine;

public class MSScreen8Manager : MonoBehaviour {
	int noOfSticks = 4;
	
	void Start () {
	}
	
	internal void UpdateStickCoatingCount () {
		noOfSticks--;
		
		if (noOfSticks <= 0) {
			GamePlayCommonGUI.instance.OnScreenDone(false);
		}
	}
}
