/*
 * Each background button takes the next value of a static counter shared by all instances as its
 * index, then shows the matching background texture. On click, a locked button opens the store. An
 * unlocked one applies that background, records the choice and closes the selection list after 0.2
 * seconds.
 */
using UnityEngine;
using P31RestKit;

public class BackGroundMenuItem : LockableItem {

	public int itemIndex;

	public UITexture imageTexture;

	public static int noOfItemsGenerated = 0;
	void Start () {

		itemIndex = noOfItemsGenerated ++;
		ApplySettings();

	}

	public void ApplySettings(){

		// Indices 0 to 2 are always free; the rest unlock only when the current game type is
		// purchased.
		Locked = (itemIndex < 3 || Game.isPurchased(Game.currentGameType)) ?  false : true;

		// Items past the configured count keep their object and only hide the preview.
		if(itemIndex >= DecorationScreenScript.instance.numberOfBGs){
			imageTexture.gameObject.SetActive(false);
			return;
		}
		imageTexture.mainTexture = DecorationScreenScript.instance.bgItemTextures[itemIndex];
	}

	public void ItemClicked(){
		AudioManager.Play("buttons");
		if(Locked)
		{
			GamePlayCommonGUI.instance.ShowMakerStore();
			return;
		}

		DecorationScreenScript.instance.ChangeBG(itemIndex);
		DecorationScreenGUI.instance.selectedBgIndex = itemIndex;
		SelectionScreenScript.instance.Invoke("BringItBack", 0.2f);
		SelectionScreenScript.instance.OnScrollListItemClicked(itemIndex);

	}
}
