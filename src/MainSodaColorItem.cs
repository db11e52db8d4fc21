/*
 * Each soda color tile textures its own renderer from MainSodaColorSelectionScript by its
 * sequential index. On click it plays a scale pop and passes the index to that script.
 */
using UnityEngine;
using P31RestKit;

public class MainSodaColorItem : MonoBehaviour {

	public int itemIndex;

	public static int noOfItemsGenerated = 0;

	void Start () {

		itemIndex = noOfItemsGenerated ++;
		ApplySettings();

	}
	
	public void ApplySettings(){
		GetComponent<Renderer>().material.mainTexture = MainSodaColorSelectionScript.instance.colorTexture[itemIndex];
	}

	public void ItemClicked(){

		AudioManager.Play("buttons");
		
		iTween.ScaleFrom(gameObject, transform.localScale - new Vector3(0.9f, 0.9f, 0), 0.5f);
		MainSodaColorSelectionScript.instance.ItemClicked(itemIndex);

	}
}
