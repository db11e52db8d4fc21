/*
 * Singleton holding the flavor color chosen on the flavor screen, defaulting to the first flavor
 * color.
 */
using UnityEngine;

public class SpaghettiMakerManagerScript : MonoBehaviour {
	
	public static SpaghettiMakerManagerScript instance;
	
	public Color currentSelectedColor;
	
	void Start () {
		currentSelectedColor = MakersCommon.instance.flavorColors[0];
		instance = this;
	}
}
