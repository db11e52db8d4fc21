/*
 * A scene singleton, set in Awake, that holds the pizza choices item buttons write and the making
 * screens read. Cheese and topping indices are 1-based like their resource names, while
 * selectedDoughIndex indexes the dough arrays directly.
 */
using UnityEngine;
using P31RestKit;

public class PizzaMakerManagerScript : MonoBehaviour {

	public static PizzaMakerManagerScript instance;

	public Texture2D[] doughs;
	public Texture2D[] flattenedDough;
	public Texture2D[] bakedDough;
	public int selectedDoughIndex;
	
	public Texture2D selectedCheeseTexture;
	public Texture2D selectedCheeseBakedTexture;
	public Texture2D selectedToppingTexture;
	public Texture2D selectedBakedToppingTexture;

	public int selectedCheeseIndex = 1;
	public int selectedToppingIndex = 1;

	void Awake(){
		instance = this;
	}
}
