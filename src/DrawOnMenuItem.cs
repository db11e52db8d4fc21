/*
 * Each draw-on button takes a sequential index and sizes its preview to fit a 70-unit box. Items
 * below 9 are stamp textures. From 9 on, items come in groups of three that share one pencil
 * color, and each member picks a different brush texture and spacing. When
 * shouldDrawOnActAsTopping is set, a click places the draw-on as a topping. Otherwise it
 * configures the DrawOnColliderNew through its static current texture and instance fields.
 */
using UnityEngine;
using P31RestKit;

public class DrawOnMenuItem : LockableItem {
	
	public int itemIndex;
	
	public UITexture imageTexture;
	
	public static int noOfItemsGenerated = 0;
	private UILabel mysteryCostLabel;

	float maxSize = 70;


	void Start () {
		
		itemIndex = noOfItemsGenerated ++;
		ApplySettings();
		
	}
	
	public void ApplySettings(){
		
		Locked = (itemIndex < 3 || Game.isPurchased(Game.currentGameType) )?  false : true;

		// Surplus items keep their object but hide the preview and skip sizing.
		if(itemIndex >= DecorationScreenScript.instance.numberOfDrawons){
			imageTexture.gameObject.SetActive(false);
			return;
		}

		imageTexture.mainTexture = DecorationScreenScript.instance.drawOnTextures[itemIndex].texture;

		Texture2D currentTexture = DecorationScreenScript.instance.drawOnTextures[itemIndex].texture;
		
		
		// The larger ratio sets the scale so both sides fit inside maxSize; a 140×70 texture gives
		// max(2, 1) = 2 and a 70×35 preview.
		float scaleFactor = Mathf.Max(currentTexture.width / maxSize, currentTexture.height / maxSize);
		
		
		// The shared colorCounter advances on the first item of each group (9, 12, 15...), and all
		// three members use the color at counter minus one. This pairing holds only if items start
		// in index order.
		if(itemIndex >= 9 && !DecorationScreenGUI.instance.shouldDrawOnActAsTopping){
			
			if(itemIndex % 3 == 0){
				DecorationScreenScript.colorCounter ++;
			}
			imageTexture.color = DecorationScreenScript.instance.drawOnPencilColors[ DecorationScreenScript.colorCounter - 1];
		}
		
		float fittedWidth = (float)currentTexture.width / scaleFactor;
		
		float fittedHeight = (float)currentTexture.height / scaleFactor;
		
		imageTexture.SetDimensions((int)fittedWidth, (int)fittedHeight);
	}
	
	public void ItemClicked(){

		AudioManager.Play("buttons");
		SelectionScreenScript.instance.Invoke("BringItBack", 0.2f);
		if(Locked)
		{
			GamePlayCommonGUI.instance.ShowMakerStore();
			return;
		}
		
		if(DecorationScreenGUI.instance.shouldDrawOnActAsTopping){
			DrawOnColliderNew.currentDrawOnTexture = DecorationScreenScript.instance.drawOnTextures[itemIndex];
			DecorationScreenGUI.instance.selectedDrawOnIndex = itemIndex;
			MakersCommon.instance.drawOnCollider.SetActive(false);
			DecorationScreenScript.instance.PlaceDrawonsOnScreen(itemIndex);
		}else{
		
			// Subtracting the offset divides out the group, so items 12, 13 and 14 give (12-9)/3,
			// (13-10)/3 and (14-11)/3, all 1. The first member uses makerTexture1 with spacing
			// width/300, the second makerTexture1 with width/100 (three times wider), and the
			// third makerTexture2 with width/100.
			if(itemIndex >= 9 && itemIndex % 3 == 0){
				DrawOnColliderNew.currentDrawOnTexture = DecorationScreenScript.instance.makerTexture1;
				FindObjectOfType<DrawOnColliderNew>().gap = DecorationScreenScript.instance.makerTexture1.texture.width / 300.0f;
				FindObjectOfType<DrawOnColliderNew>().shouldObjectRotateAndScale = false;
				DecorationScreenScript.instance.selectedPencilColor = DecorationScreenScript.instance.drawOnPencilColors[(itemIndex- 9) / 3];
				
			}else if (itemIndex >= 9 && itemIndex % 3 == 1){
				DrawOnColliderNew.currentDrawOnTexture = DecorationScreenScript.instance.makerTexture1;
				FindObjectOfType<DrawOnColliderNew>().gap = DecorationScreenScript.instance.makerTexture1.texture.width / 100.0f;
				FindObjectOfType<DrawOnColliderNew>().shouldObjectRotateAndScale = false;
				DecorationScreenScript.instance.selectedPencilColor = DecorationScreenScript.instance.drawOnPencilColors[(itemIndex - 10) / 3];
				
			}else if (itemIndex >= 9 && itemIndex % 3 == 2){
				DrawOnColliderNew.currentDrawOnTexture = DecorationScreenScript.instance.makerTexture2;
				FindObjectOfType<DrawOnColliderNew>().gap = DecorationScreenScript.instance.makerTexture2.texture.width / 100.0f;
				FindObjectOfType<DrawOnColliderNew>().shouldObjectRotateAndScale = false;
				DecorationScreenScript.instance.selectedPencilColor = DecorationScreenScript.instance.drawOnPencilColors[(itemIndex - 11) / 3];
			}else if(itemIndex < 9){
				DrawOnColliderNew.currentDrawOnTexture = DecorationScreenScript.instance.drawOnTextures[itemIndex];
				DecorationScreenGUI.instance.selectedDrawOnIndex = itemIndex;
				MakersCommon.instance.drawOnCollider.SetActive(true);
				FindObjectOfType<DrawOnColliderNew>().gap = DecorationScreenScript.instance.makerTexture2.texture.width * 3.0f / 100.0f;
				FindObjectOfType<DrawOnColliderNew>().shouldObjectRotateAndScale = true;
				DecorationScreenScript.instance.selectedPencilColor = Color.white;
				
			}
		}
	}
}
