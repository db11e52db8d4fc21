/*
 * Each topping button previews "PizzaToppings/Topping_N", where N is its sequential index plus
 * one. An unlocked click stores both the raw and the "_Baked" texture on PizzaMakerManagerScript,
 * where PizzaDrawOnScript reads them for every topping it places, then closes the list.
 */
using UnityEngine;
using P31RestKit;

public class PizzaToppingItem : LockableItem {
	
	public int itemIndex;	
	public UITexture imageSprite;	
	public static int noOfItemsGenerated = 0;
	void Start () {
		itemIndex = noOfItemsGenerated ++;
		ApplySettings();
	}
	
	public void ApplySettings(){
		// The first three items are always free; the others need the current game type to be
		// purchased.
		Locked = (itemIndex < 3 || Game.isPurchased(Game.currentGameType)) ?  false : true;
		imageSprite.mainTexture = Resources.Load("PizzaToppings/Topping_" + (itemIndex + 1)) as Texture2D;
	}

	public void ItemClicked(){

		AudioManager.Play("buttons");
		if(Locked)
		{
			GamePlayCommonGUI.instance.ShowMakerStore();
			return;
		}
		
		PizzaMakerManagerScript.instance.selectedToppingTexture = Resources.Load("PizzaToppings/Topping_" + 
	    (itemIndex + 1)) as Texture2D;
		PizzaMakerManagerScript.instance.selectedBakedToppingTexture = Resources.Load("PizzaToppings/Topping_" + 
	    (itemIndex + 1) + "_Baked") as Texture2D;
		PizzaMakerManagerScript.instance.selectedToppingIndex = itemIndex + 1;
			
		SelectionScreenScript.instance.Invoke("BringItBack", 0.2f);
		SelectionScreenScript.instance.OnScrollListItemClicked(itemIndex);
	}
}
