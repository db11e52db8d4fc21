/*
 * Writes the coin count into this object's label once, at Start.
 */
using UnityEngine;

public class UpdateCointText : MonoBehaviour {
	
	void Start () {
		
		transform.GetComponent<UILabel>().text = Game.NumCoins.ToString();
		
	}
	
}
