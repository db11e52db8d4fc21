/*
 * Paints with stamps while the mouse button is held: a press places one stamp, and dragging fills
 * the path with stamps spaced gap apart. Each stamp is a drawOnObjectPrefab sprite tinted with
 * DecorationScreenScript.selectedPencilColor. OnMysteryClicked, called from DecorationScreenGUI,
 * chooses the sprite, spacing and color, and whether stamps are randomly rotated. In sticker mode
 * it instead places the item once as a topping. zDepth falls by 0.001 per stamp so newer stamps
 * get distinct depths.
 */
using UnityEngine;
using System.Collections;
 
public class DrawOnColliderNew : MonoBehaviour {

	public static DrawOnColliderNew instance;
	
	/// <summary>
	/// Static and shared. While it is null, dragging draws nothing, though a press still stamps
	/// once.
	/// </summary>
	public static Sprite currentDrawOnTexture;
	public bool shouldObjectRotateAndScale;

	public float gap = 0.5f;
	public Transform parent;
	private float zDepth = -3;
	private Vector2 curPos;
	private Vector2 newPos;
	private Vector2 lastPos;
	public Texture2D currentTexture; 

	void Start()
	{
		instance = this;
		if(parent == null)
		{
			parent = this.transform;
		}
	}
	
    void Update () {
		// Painting pauses while the selection panel or any popup is shown.
		if (SelectionScreenScript.instance.isShown || MenuStack.HasPopups) {
			return;	
		}
        if(Input.GetMouseButtonDown(0)){
            lastPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            newPos = lastPos;
            AddSingle();
        }
        if(Input.GetMouseButton(0)){
			if(currentDrawOnTexture == null){
				return;
			}
            newPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // A segment is stamped only once the pointer has moved at least gap from the previous
            // segment end, which keeps the segment length in Interpolate above zero.
            if((lastPos - newPos).magnitude >= gap){
				if(!GetComponent<AudioSource>().isPlaying)
				{
					GetComponent<AudioSource>().Play();
				}
                StartCoroutine(Interpolate(lastPos, newPos));
                lastPos = newPos;
            }
        }
        if (Input.GetMouseButtonUp(0)){
            lastPos = newPos;
        }
    }

    void AddSingle(){
        zDepth -= 0.001f;
		GameObject currentObject = Instantiate(MakersCommon.instance.drawOnObjectPrefab, new Vector3(lastPos.x,lastPos.y, parent.position.z + zDepth), Quaternion.identity) as GameObject;
		currentObject.transform.parent = parent;
		if(shouldObjectRotateAndScale == true)
		{
			currentObject.transform.localScale = new Vector3(.5f, .5f, .5f);
			currentObject.transform.localEulerAngles = new Vector3(0f, 0f, Random.Range(0f, 360f));
		}
		currentObject.GetComponent<SpriteRenderer>().sprite = currentDrawOnTexture;
		currentObject.GetComponent<SpriteRenderer>().color = DecorationScreenScript.instance.selectedPencilColor;
    }

    IEnumerator Interpolate(Vector2 p1, Vector2 p2){
        // Since the distance is at least gap, this is at least 1. Example: a 1.2-unit segment with
        // gap 0.5 gives round(2.4) = 2 stamps, at p1 and p1 + 0.5, and the next segment starts
        // from p2.
        int noOfPoints = Mathf.RoundToInt((p1-p2).magnitude/gap);
        Vector2 unitVector = (p2-p1)/(p2-p1).magnitude; 
        int i = 0;
        do {
            Vector2 point = p1 + gap * unitVector * i;
            zDepth -= 0.001f;
			GameObject stamp = Instantiate(MakersCommon.instance.drawOnObjectPrefab, new Vector3(point.x,point.y, parent.position.z + zDepth), Quaternion.identity) as GameObject;
			stamp.transform.parent = parent;
			if(shouldObjectRotateAndScale == true)
			{
				stamp.transform.localScale = new Vector3(.5f, .5f, .5f);
				stamp.transform.localEulerAngles = new Vector3(0f, 0f, Random.Range(0f, 360f));
			}
			stamp.GetComponent<SpriteRenderer>().sprite = currentDrawOnTexture;
			stamp.GetComponent<SpriteRenderer>().color = DecorationScreenScript.instance.selectedPencilColor;
            i++;
        } while (i < noOfPoints);
        // All stamps are created in the first frame, before yield break.
        yield break;
    }

	public void OnMysteryClicked(int itemIndex)
	{
		if(DecorationScreenGUI.instance.shouldDrawOnActAsTopping == true)
		{
			currentDrawOnTexture = DecorationScreenScript.instance.drawOnTextures[itemIndex];
			DecorationScreenGUI.instance.selectedDrawOnIndex = itemIndex;

			MakersCommon.instance.drawOnCollider.SetActive (false);
			DecorationScreenScript.instance.PlaceDrawonsOnScreen(itemIndex);
			return;
		}
		
		// Indices from 9 on form groups of three: remainder 0 (9, 12, …) uses makerTexture1 with
		// gap width/300, and remainder 1 (10, 13, …) uses makerTexture1 with width/100. Remainder
		// 2 (11, 14, …) uses makerTexture2 with width/100. The color index is the group number, so
		// 9, 10 and 11 get color 0 and 12–14 get color 1.
		if(itemIndex >= 9 && itemIndex % 3 == 0)
		{
			currentDrawOnTexture = DecorationScreenScript.instance.makerTexture1;
			// With a 64-pixel-wide makerTexture1, gap is 0.213 here, 0.64 in the next case and
			// 2.56 for indices below 9.
			gap = DecorationScreenScript.instance.makerTexture1.texture.width / 300f;
			shouldObjectRotateAndScale = false;
			DecorationScreenScript.instance.selectedPencilColor = DecorationScreenScript.instance.drawOnPencilColors[(itemIndex - 9)/3];
		}
		else if(itemIndex >= 9 && itemIndex % 3 == 1)
		{
			currentDrawOnTexture = DecorationScreenScript.instance.makerTexture1;
			gap = DecorationScreenScript.instance.makerTexture1.texture.width / 100f;
			shouldObjectRotateAndScale = false;
			DecorationScreenScript.instance.selectedPencilColor = DecorationScreenScript.instance.drawOnPencilColors[(itemIndex - 10)/3];	
		}
		else if(itemIndex >= 9 && itemIndex % 3 == 2)
		{
			currentDrawOnTexture = DecorationScreenScript.instance.makerTexture2;
			gap = DecorationScreenScript.instance.makerTexture2.texture.width / 100f;
			shouldObjectRotateAndScale = false;
			DecorationScreenScript.instance.selectedPencilColor = DecorationScreenScript.instance.drawOnPencilColors[ (itemIndex - 11 ) / 3 ];
		}
		else if(itemIndex < 9)
		{
			// Below 9, the item's own sprite is drawn untinted (white), at half scale and randomly
			// rotated, with a wide gap based on makerTexture1's width.
			currentDrawOnTexture = DecorationScreenScript.instance.drawOnTextures[itemIndex];
			DecorationScreenGUI.instance.selectedDrawOnIndex = itemIndex;

			// Default values
			currentDrawOnTexture = DecorationScreenScript.instance.drawOnTextures[itemIndex];
			gap = (DecorationScreenScript.instance.makerTexture1.texture.width * 4) / 100f;
			DecorationScreenScript.instance.selectedPencilColor = Color.white;
			shouldObjectRotateAndScale = true;
		}
	}

}
