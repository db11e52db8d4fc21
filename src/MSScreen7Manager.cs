/*
 * Each coated stick fades the crumb spread's alpha by 0.125, so four sticks take off 0.5 in all
 * before the screen ends.
 */
using UnityEngine;

public class MSScreen7Manager : MonoBehaviour {
	public Renderer breadCrumbSpread;
	
	internal Color breadColor;
	
	int noOfSticks = 4;
	void Start () {
		breadColor = breadCrumbSpread.material.GetColor("_TintColor");
	}
	
	internal void UpdateStickCoatingCount () {
		noOfSticks--;
		
		breadColor.a -= 0.125f;
		breadCrumbSpread.material.SetColor("_TintColor", breadColor);
		
		if (noOfSticks <= 0) {
			GamePlayCommonGUI.instance.OnScreenDone(false);
		}
	}
}
