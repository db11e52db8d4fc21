/*
 * Each glass button previews "SodaCup/Glass_Front_N", where N is its sequential index plus one. An
 * unlocked click stores that texture and N on SodaMachineMakerManager, then closes the list.
 */
using UnityEngine;
using P31RestKit;

public class SodaGlassItem : LockableItem {

	public int itemIndex;	
	public UITexture imageSprite;	
	public static int noOfItemsGenerated = 0;
	void Start () {
		itemIndex = noOfItemsGenerated ++;
		ApplySettings();
	}

	public void ApplySettings(){
		// Item 3 is the first that can be locked, and only while the current game type is not
		// purchased.
		Locked = (itemIndex < 3 || Game.isPurchased(Game.currentGameType)) ?  false : true;
		imageSprite.mainTexture = Resources.Load("SodaCup/Glass_Front_" + (itemIndex + 1)) as Texture2D;
	}

	public void ItemClicked(){

		AudioManager.Play("buttons");
		if(Locked)
		{
			GamePlayCommonGUI.instance.ShowMakerStore();
			return;
		}
		SodaMachineMakerManager.instance.selectedGlassTexture = Resources.Load("SodaCup/Glass_Front_" + (itemIndex + 1)) as Texture2D;
		SodaMachineMakerManager.instance.selectedGlassIndex = itemIndex + 1;
		
		SelectionScreenScript.instance.Invoke("BringItBack", 0.2f);
		SelectionScreenScript.instance.OnScrollListItemClicked(itemIndex);
	}
}
