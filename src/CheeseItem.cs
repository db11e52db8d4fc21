/*
 * Each cheese button previews its texture from Resources by a 1-based name. An unlocked click
 * stores the raw and baked cheese textures and a 1-based index on PizzaMakerManagerScript, where
 * the baking screen reads them, then closes the list.
 */
using UnityEngine;
using P31RestKit;

public class CheeseItem : LockableItem {

	public int itemIndex;	
	public UITexture imageSprite;	
	public static int noOfItemsGenerated = 0;
	void Start () {
		itemIndex = noOfItemsGenerated ++;
		ApplySettings();
	}

	public void ApplySettings(){
		Locked = (itemIndex < 3 || Game.isPurchased(Game.currentGameType)) ?  false : true;
		// Resource names are one more than the index, so item 2 loads "Cheese/Cheese_3".
		imageSprite.mainTexture = Resources.Load("Cheese/Cheese_" + (itemIndex + 1)) as Texture2D;
	}

	public void ItemClicked(){
		AudioManager.Play("buttons");
		if(Locked)
		{
			GamePlayCommonGUI.instance.ShowMakerStore();
			return;
		}
		
		PizzaMakerManagerScript.instance.selectedCheeseTexture = Resources.Load("Cheese/Cheese_" + (itemIndex + 1)) as Texture2D ;
		PizzaMakerManagerScript.instance.selectedCheeseBakedTexture = Resources.Load("Cheese/Cheese_" + (itemIndex + 1) + "_Baked") as Texture2D ;
		PizzaMakerManagerScript.instance.selectedCheeseIndex = itemIndex + 1;
		
		SelectionScreenScript.instance.OnScrollListItemClicked(itemIndex);
		SelectionScreenScript.instance.Invoke("BringItBack", 0.2f);

	}
}
