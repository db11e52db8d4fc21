/*
 * Each cone button shows "GelatoCones/Cone_N", where N is its sequential index plus one. An
 * unlocked click stores the 0-based index in the static currentlySelectedItemIndex and closes the
 * list.
 */
using UnityEngine;
using P31RestKit;

public class GelatoConeItem : LockableItem {

	public static int currentlySelectedItemIndex;

	public int itemIndex;	
	public UITexture imageSprite;	
	public static int noOfItemsGenerated = 0;
	void Start () {
		itemIndex = noOfItemsGenerated ++;
		ApplySettings();
	}

	public void ApplySettings(){

		Locked = (itemIndex < 3 || Game.isPurchased(Game.currentGameType)) ?  false : true;
		imageSprite.mainTexture = Resources.Load("GelatoCones/Cone_" + (itemIndex + 1)) as Texture2D;
	}

	public void ItemClicked(){

		// The lock check comes before the button sound, so a locked click opens the store without
		// playing it.
		if(Locked)
		{
			GamePlayCommonGUI.instance.ShowMakerStore();
			return;
		}
		AudioManager.Play("buttons");

		currentlySelectedItemIndex = itemIndex;
		SelectionScreenScript.instance.Invoke("BringItBack", 0.2f);
		SelectionScreenScript.instance.OnScrollListItemClicked(itemIndex);
	}
}
