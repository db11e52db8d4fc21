/*
 * Each mozzarella stick button loads its preview by a 1-based resource name. An unlocked click
 * stores the texture and the 1-based index on MozzarellaMakerManagerScript, closes the list after
 * 0.2 seconds and reports the choice.
 */
using UnityEngine;
using P31RestKit;

public class MozzarellaStickItem : LockableItem {

	public int itemIndex;	
	public UITexture imageSprite;	
	public static int noOfItemsGenerated = 0;
	void Start () {
		itemIndex = noOfItemsGenerated ++;
		ApplySettings();
	}

	public void ApplySettings(){
		Locked = (itemIndex < 3 || Game.isPurchased(Game.currentGameType)) ?  false : true;
		imageSprite.mainTexture = Resources.Load("MozzarellaSticks/MozzarellaStick_" + 
		                                         (itemIndex + 1)) as Texture2D;
	}

	public void ItemClicked(){

		AudioManager.Play("buttons");
		if(Locked)
		{
			GamePlayCommonGUI.instance.ShowMakerStore();
			return;
		}

		string assetToLoad = ("MozzarellaSticks/MozzarellaStick_" + (itemIndex + 1));

		MozzarellaMakerManagerScript.instance.currentMozzarellaStickTexture = Resources.Load(assetToLoad) as Texture2D;
		// The stored index matches the resource number, so item 0 is recorded as stick 1.
		MozzarellaMakerManagerScript.instance.currentlySelectedStickTextIndex = itemIndex + 1;

		SelectionScreenScript.instance.Invoke("BringItBack", 0.2f);
		SelectionScreenScript.instance.OnScrollListItemClicked(itemIndex);
	}
}
