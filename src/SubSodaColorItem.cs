/*
 * Each sub-color tile takes its color and name textures from SubSodaColorSelectionScript at its
 * sequential index. On click it plays a scale pop and passes the index to that script.
 */
using UnityEngine;
using P31RestKit;

public class SubSodaColorItem : MonoBehaviour {

	public GameObject colorSprite;
	public GameObject nameSprite;

	public int itemIndex;

	public static int noOfItemsGenerated = 0;

	void Start () {

		itemIndex = noOfItemsGenerated ++;
		ApplySettings();

	}
	
	public void ApplySettings(){
		colorSprite.GetComponent<Renderer>().material.mainTexture = SubSodaColorSelectionScript.instance.colorTexture[itemIndex];
		nameSprite.GetComponent<Renderer>().material.mainTexture = SubSodaColorSelectionScript.instance.namesTexture[itemIndex];
	}

	public void ItemClicked(){

		AudioManager.Play("buttons");
		
		// The tile starts 0.9 smaller on x and y, so at scale 1 it grows from 0.1 back to 1 over
		// half a second.
		iTween.ScaleFrom(gameObject, transform.localScale - new Vector3(0.9f, 0.9f, 0), 0.5f);
		SubSodaColorSelectionScript.instance.ItemClicked(itemIndex);

	}
}
