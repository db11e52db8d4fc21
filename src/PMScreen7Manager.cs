/*
 * Runs the oven step of the pizza. At start it gathers the decorated toppings under the pizza and
 * gives the raw and baked layers the chosen textures. After a delay it shrinks the pizza and lets
 * it be dragged. Dropping it inside the rectangle between topLeft and bottomRight fixes it in
 * place and starts baking, which fades the raw dough, sauce, cheese and topping sprites to
 * transparent. The coroutines then chain through OnBakingComplete to OnScreenDone, which hands
 * control back to GamePlayCommonGUI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PMScreen7Manager : MonoBehaviour {

	public Renderer dough;
	public Renderer sauce;
	public GameObject cheese;
	public Renderer doughBaked;
	public GameObject cheeseBaked;
	public GameObject pizza;
	public GameObject ovenFire;
	public GameObject smokePuff;
	public Transform topLeft;
	public Transform bottomRight;
	public GameObject fumes;

	Color doughColor;
	Color sauceColor;
	Color cheeseColor;

	GameObject toppings;

	// Use this for initialization
	void Start () {
		fumes.SetActive(false);
		smokePuff.SetActive(false);

		// The collider stays off until AdjustPizza finishes, so the pizza cannot be dragged while
		// it animates.
		pizza.GetComponent<Collider>().enabled = false;
		toppings = GameObject.Find("PizzaToppings");
		toppings.transform.parent = pizza.transform;
		toppings.transform.localPosition = new Vector3(0,0,0);

		dough.material.mainTexture = PizzaMakerManagerScript.instance.flattenedDough[PizzaMakerManagerScript.instance.selectedDoughIndex];
		cheese.GetComponent<Renderer>().material.mainTexture = PizzaMakerManagerScript.instance.selectedCheeseTexture;

		doughBaked.material.mainTexture = PizzaMakerManagerScript.instance.bakedDough[PizzaMakerManagerScript.instance.selectedDoughIndex];
		cheeseBaked.GetComponent<Renderer>().material.mainTexture = PizzaMakerManagerScript.instance.selectedCheeseBakedTexture;

		// The original tints are cached so the fade changes only alpha and keeps each layer's
		// color.
		doughColor = dough.material.GetColor("_TintColor");
		sauceColor = sauce.material.GetColor("_TintColor");
		cheeseColor = cheese.GetComponent<Renderer>().material.GetColor("_TintColor");

		StartCoroutine(AdjustPizza());
	}

	IEnumerator AdjustPizza(){
		yield return new WaitForSeconds(0.01f);
		// Turning off the topping painter stops pointer input on this screen from adding more
		// toppings.
		toppings.GetComponent<PizzaDrawOnScript>().enabled = false;
		yield return new WaitForSeconds(1.0f);
		iTween.Defaults.easeType = iTween.EaseType.easeInOutBack;
		yield return new WaitForSeconds(0.1f);
		iTween.ScaleTo(pizza,new Vector3(0.5f, 0.5f, 0.5f),1.0f);
		iTween.MoveTo(pizza,new Vector3(0,-1.5f,0),1.0f);
		yield return new WaitForSeconds(1.0f);
		ovenFire.SetActive(true);
		pizza.GetComponent<Collider>().enabled = true;
	}

	void OnMouseUp(){
		if(IsInsideMixingArea(pizza.transform)){
			// Turning off the box collider ends dragging, and the pizza is set to a fixed tilted
			// position before baking starts.
			pizza.GetComponent<BoxCollider>().enabled = false;
			pizza.GetComponent<MakeObjectDraggable>().moveToInitialPos = false;
			pizza.transform.rotation = Quaternion.Euler(new Vector3(25.0f,0,0));
			pizza.transform.position = new Vector3(0,1.6f,1.0f);
			StartCoroutine(StartBakingPizza());
		}
	}

	/// <summary>
	/// The comparisons are strict, so a position exactly on an edge counts as outside; y must be
	/// below topLeft and above bottomRight.
	/// </summary>
	bool IsInsideMixingArea (Transform go){
		if(go.position.x > topLeft.position.x){
			if(go.position.x < bottomRight.position.x){
				if(go.position.y < topLeft.position.y){
					if (go.position.y > bottomRight.position.y ){
						return true;
					}
				}
			}
		}
		return false;
	}

	bool isFinished;
	float factor;
	
	IEnumerator StartBakingPizza(){
		var toppings = GameObject.FindGameObjectsWithTag("PizzaTopping");
		yield return new WaitForSeconds(0.5f);
		AudioManager.Loop("oven_loop");
		
		// Each pass adds half the frame time, so alpha 1 - factor reaches 0 after about two
		// seconds of frames; at 60 frames per second each pass adds about 0.0083. The topping list
		// is collected once, before the loop.
		while(factor < 1){
			factor += Time.deltaTime*0.5f;
			for (int i = 0; i < toppings.Length; i++) {
				Color c = toppings[i].GetComponent<SpriteRenderer>().color;
				toppings[i].GetComponent<SpriteRenderer>().color = new Color(c.r, c.g, c.b, 1-factor);
			} 
			dough.material.SetColor("_TintColor", new Color(doughColor.r, doughColor.g, doughColor.b, 1-factor));
			sauce.material.SetColor("_TintColor", new Color(sauceColor.r, sauceColor.g, sauceColor.b, 1-factor));
			cheese.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(cheeseColor.r, cheeseColor.g, cheeseColor.b, 1-factor));
			yield return new WaitForSeconds(0.01f); 
		}
		yield return new WaitForSeconds(0.5f);  
		StartCoroutine(OnBakingComplete());
	}
	
	IEnumerator OnBakingComplete(){
		ovenFire.SetActive(false);
		AudioManager.StopLoop("oven_loop");
		yield return new WaitForSeconds(0.2f);
		smokePuff.SetActive(true);
		pizza.transform.position = new Vector3(0, pizza.transform.position.y, -0.5f);
		
		yield return new WaitForSeconds(1.0f);
		fumes.SetActive(true);
		
		pizza.transform.rotation = Quaternion.Euler(new Vector3(0,0,0));
		iTween.ScaleTo(pizza,new Vector3(1.0f, 1.0f, 1.0f),0.5f);
		iTween.MoveTo(pizza,new Vector3(0,-1,-1),0.5f);
		
		Invoke("OnScreenDone", 1.0f);

	}

	void OnScreenDone(){
		// Detaching the pizza means destroying its former parent does not destroy it, so the next
		// screen can pick it up.
		pizza.transform.parent = null;
		GamePlayCommonGUI.instance.OnScreenDone(false);
	}
}
