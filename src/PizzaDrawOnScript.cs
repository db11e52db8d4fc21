/*
 * Lets the player scatter the selected topping by holding the pointer down. Whenever the pointer
 * is more than 0.7 world units from the last placed topping, a topping prefab is spawned there,
 * but only if the point lies inside an ellipse centred on doughSplat. Each spawn gets the raw
 * sprite on itself and the baked sprite on its first child.
 */
using UnityEngine;

public class PizzaDrawOnScript : MonoBehaviour {

	private float _xRadius;
	private float _yRadius;

	public Transform doughSplat;

	// Use this for initialization
	void Start () {
		_xRadius = 2.3f;
		_yRadius = 1.2f;

	}

	/// <summary>
	/// A point is inside when (dx/2.3)² + (dy/1.2)² ≤ 1. An offset of (1.5, 1.0) gives 0.43 + 0.69
	/// = 1.12 and is rejected, while (2.3, 0) lies exactly on the edge and is accepted.
	/// </summary>
	public bool InInsideEllipse(Vector2 location){
		
		Vector2 p = location - (Vector2)doughSplat.position;
		
		float first = ((p.x * p.x) / (_xRadius * _xRadius));
		float second = ((p.y * p.y) / (_yRadius * _yRadius));
		
		return (((first + second) <= 1) ? true: false);
	}

	Vector2 lastPos;
	Vector3 pos;
	float zDepth = -1.05f;

	void LateUpdate () {

		if(Input.GetMouseButton(0) && !MenuStack.HasPopups)
		{

			pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

			// lastPos moves only when a topping is actually placed, so strokes outside the ellipse
			// keep measuring from the last one placed.
			if(Vector2.Distance(lastPos, pos) > 0.7f && !SelectionScreenScript.instance.isShown){
				if(drawonsSFX && !drawonsSFX.isPlaying)
					drawonsSFX.Play();

				AddTopping();
			}
		}
		else
		{
			if(drawonsSFX && drawonsSFX.isPlaying)
				drawonsSFX.Stop();
		}
	}

	public AudioSource drawonsSFX;
	
	public GameObject pizzaToppingObject;

	void AddTopping(){
		if(!InInsideEllipse(pos))
			return;

		// Each topping sits 0.001 lower in z than the one before, so no two share a depth.
		zDepth -= 0.001f;
		pos = new Vector3(pos.x, pos.y, zDepth);
		GameObject placedTopping = (GameObject)Instantiate(pizzaToppingObject, pos, Quaternion.identity);
		placedTopping.transform.parent = transform;

		Texture2D selectedToppingTexture = PizzaMakerManagerScript.instance.selectedToppingTexture;
		// The pivot is at the bottom-left corner, at 100 pixels per world unit.
		placedTopping.GetComponent<SpriteRenderer>().sprite = Sprite.Create(selectedToppingTexture, 
		                             new Rect(0, 0, selectedToppingTexture.width, selectedToppingTexture.height), Vector2.zero, 100.0f);
		
		Texture2D selectedBakedToppingTexture = PizzaMakerManagerScript.instance.selectedBakedToppingTexture;
		
		placedTopping.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = Sprite.Create(selectedBakedToppingTexture, 
		                                                                             new Rect(0, 0, selectedBakedToppingTexture.width, selectedBakedToppingTexture.height), Vector2.zero, 100.0f);
		
		lastPos = pos;
	}
}
