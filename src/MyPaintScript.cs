/*
 * Runs a sauce-spreading step. While the button is held, the spoon's position is projected onto a
 * mask collider and a 25-pixel circle is made transparent on a private copy of this renderer's
 * texture. Once a second the share of transparent pixels is measured from every fifth pixel, and
 * the sauce on the spoon shrinks to match. Past 80% the whole texture is cleared, the spoon hidden
 * and the screen reported done once. Start also gives the dough splats the selected flattened
 * dough texture.
 */
using UnityEngine;
using System.Collections;

public class MyPaintScript : MonoBehaviour
{
	public bool shouldDraw;
	
	public Transform spoon;
	public Collider maskCollider;
	
	public float percentageComplete;
	public Transform spoonSauce;
	public GameObject handTool;
	
	public AudioSource drawSFX;
	
	public MakeObjectDraggable spoonDragScript;
	public Renderer[] doughSplats;
	
	private float radius = 25f;
	private bool isFinished;
	private int count;
	private Texture2D tex;
	private Texture2D baseTex;
	private Texture2D sourceBaseTex;
	private Color[] initialColorarray;

	// Use this for initialization
	void Start ()
	{
		for(int i=0;i<doughSplats.Length;i++)
			doughSplats[i].material.mainTexture = PizzaMakerManagerScript.instance.flattenedDough[PizzaMakerManagerScript.instance.selectedDoughIndex];
		
		sourceBaseTex = GetComponent<Renderer>().material.mainTexture as Texture2D;
		// Erasing works on this copy, so the shared source texture stays untouched.
		baseTex = Instantiate(sourceBaseTex);
		GetComponent<Renderer>().material.mainTexture = baseTex;
		// Only the length of this array is used later, as the pixel total.
		initialColorarray = baseTex.GetPixels(0,0,baseTex.width,baseTex.height);

		tex = baseTex;
		InvokeRepeating("CalculateCompletePercentage",0f,1f);
	}

	// Update is called once per frame
	void Update ()
	{
		if(Input.GetMouseButton(0) && shouldDraw)
		{
			// The ray goes through the spoon's screen point, not the pointer, so painting follows
			// the spoon.
			var spoonScreenPos = Camera.main.WorldToScreenPoint(spoon.position);
			Ray ray = Camera.main.ScreenPointToRay (spoonScreenPos);
			RaycastHit hit;
			if ( maskCollider.Raycast (ray, out hit, Mathf.Infinity))
			{
				Vector2 corner;
				// Hit point becomes a pixel by its fraction across the collider bounds. Example:
				// 40% across a 512-wide texture gives 204.8, minus 25 gives a corner at 179.8.
				corner.x = (hit.point.x - hit.collider.bounds.min.x) / hit.collider.bounds.size.x * tex.width - (int)(radius);
				corner.y = (hit.point.y - hit.collider.bounds.min.y) / hit.collider.bounds.size.y * tex.height - (int)(radius);
				
				corner.x = Mathf.Max(0,corner.x);
				corner.y = Mathf.Max(0,corner.y);
				// Keeps the 50x50 block fully inside the texture.
				corner.x = Mathf.Min(tex.width - ((int)radius*2),corner.x);
				corner.y = Mathf.Min(tex.height - ((int)radius*2),corner.y);
				
				var centerPos = new Vector2( corner.x + (int)(radius) , corner.y + (int)(radius) );
				
				var colors = tex.GetPixels((int)corner.x , (int)corner.y , (int)radius * 2 , (int)radius * 2 );
				// The index x*50+y swaps axes relative to GetPixels' row order, but the circle is
				// centred in the square, so the same set of pixels is cleared.
				for(var x = 0; x < radius*2; x++ )
				{
					for(var y = 0; y < radius*2 ; y++ )
					{
						var curPos = new Vector2( corner.x + x , corner.y + y );
						var distance = Vector2.Distance(curPos , centerPos );
						if( distance < radius)
						{
							colors[x * (int)radius * 2 + y].a = 0;
						}
					}
				}
				tex.SetPixels((int)corner.x , (int)corner.y , (int)radius *2 , (int)radius *2 , colors);
				// Each hit schedules its own Apply 0.02 s later, so several may be pending at
				// once.
				StartCoroutine(ApplyTexture(tex));
			}
		}else if(drawSFX && drawSFX.isPlaying)
			drawSFX.Stop();
	}
	
	IEnumerator ApplyTexture(Texture2D texture)
	{
		yield return new WaitForSeconds(0.02f);
		
		if(spoonDragScript.isMoving && drawSFX && !drawSFX.isPlaying)
			drawSFX.Play();
		texture.Apply();
	}

	void CalculateCompletePercentage()
	{
		if(!shouldDraw) return;
		count = 0;
		
		Color[] newcolorArray = baseTex.GetPixels(0,0,baseTex.width,baseTex.height);
		for(int i=0;i<newcolorArray.Length;i+=5)
		{
			if(newcolorArray[i].a == 0)
				count++;
		}
		
		// Example: 1000 pixels give 200 samples; 170 transparent samples make 85%, which ends the
		// step.
		percentageComplete = (((float)(count))/(initialColorarray.Length/5f))*100;
		
		// Remaining fraction, so at 85% the spoon's sauce is scaled to 0.15.
		float delta = (100-percentageComplete)/100;
		
		spoonSauce.localScale = new Vector3(delta,delta,spoonSauce.localScale.z);
		if(percentageComplete>80)
		{
			OnSauceSpreadingDone();
		}
	}
	
	void OnSauceSpreadingDone()
	{
		// Clearing shouldDraw stops both painting in Update and the periodic measurement.
		shouldDraw =false;
		Color[] emptyArray = baseTex.GetPixels(0,0,baseTex.width,baseTex.height);
		for(int i=0;i<emptyArray.Length;i+=1)
		{
			emptyArray[i].a=0;
		}
		tex.SetPixels(0 , 0, baseTex.width,baseTex.height , emptyArray);
		tex.Apply();
		
		iTween.ScaleTo(spoonSauce.gameObject, Vector2.zero ,0.5f);
		spoon.gameObject.SetActive(false);
		OnScreenDone();
	}
	
	void OnScreenDone()
	{
		if(isFinished) return;
		isFinished = true;
		GamePlayCommonGUI.instance.OnScreenDone(false);
	}
}
