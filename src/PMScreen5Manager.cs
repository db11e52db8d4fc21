/*
 * Cheese spreading screen. Start sets Cheese_1 as the default choice, fills the selection list and
 * keeps the sauce mask's texture as the untouched source. A pick, plain or mystery, leads to
 * PrepareForSpread, which gives the mask a fresh writable copy. Half a second later StartDrawing
 * enables painting and a once-a-second completion check. Update erases alpha in a circle under the
 * pointer, CalculateCompletePercentage samples the copy, and past 80 percent OnSauceSpreadingDone
 * clears the rest and ends the screen.
 */
using UnityEngine;
using System.Collections;

public class PMScreen5Manager : MonoBehaviour
{  
    private Texture2D sourceBaseTex;
    private Texture2D baseTex;
    private Color[] initialColorarray;
    public Collider maskCollider;
    private Texture2D tex;
    public float percentageComplete;
    public Renderer doughSplat;
    public GameObject cheese;
    public Renderer sauceMask;
    public GameObject handTool;
    SpringPanel springPanelScript;
    public Texture2D maskTexture;
    public GameObject cheesePrefab;
    public Texture2D topTabGFX;
    public AudioSource drawSFX;
    public bool shouldDraw;

    float radius = 25;    
    int count;

    void Start()
    {
        PizzaMakerManagerScript.instance.selectedCheeseTexture = Resources.Load("Cheese/Cheese_1") as Texture2D;
        PizzaMakerManagerScript.instance.selectedCheeseBakedTexture = Resources.Load("Cheese/Cheese_1_Baked") as Texture2D;
        springPanelScript = SelectionScreenScript.instance.scrollView.gameObject.GetComponent<SpringPanel>();
        
        // Reset before populating, as the mystery pick below passes this counter to the random
        // helper.
        CheeseItem.noOfItemsGenerated = 0;
        SelectionScreenScript.instance.itemPopulationScript.firstItemPosCenter.localPosition = new Vector3(-100, 0, 0);
        SelectionScreenScript.instance.PopulateScrollListWithItem(cheesePrefab, 6, 1, false, true, string.Empty, topTabGFX, false, SelectionScreenType.SingleRowHorizontal);
        SelectionScreenScript.instance.scriptToInvokeWhenItemClicked = this;
        SelectionScreenScript.instance.methodToCallOnItemClicked = "OnSelectionChanged";
        Invoke("SetMysteryButton", 0.2f);
        cheese.SetActive(false);
        handTool.SetActive(false);
        doughSplat.material.mainTexture = PizzaMakerManagerScript.instance.flattenedDough[PizzaMakerManagerScript.instance.selectedDoughIndex];
        // Kept as the pristine source: PrepareForSpread swaps the material to a copy, so each new
        // pick starts again from the untouched mask.
        maskTexture = sauceMask.material.mainTexture as Texture2D;
        StartCoroutine(WaitToShowInterstitial());
    }

    void SetMysteryButton()
    {
        GamePlayCommonGUI.instance.mysteryButton.SetActive(true);
        GamePlayCommonGUI.instance.scriptToCallOnMysteryButtonClicked = this;
        StartCoroutine(ShowEffectRoutine());
    }

    public void OnSelectionChanged()
    {
        if (SelectionScreenScript.instance.isShown)
        {
            SelectionScreenScript.instance.BringItBack();
        }
        //Get Random Cheese Index
        if (GamePlayCommonGUI.instance.isMysteryClicked)
        {
            // A declined mystery offer changes nothing.
            bool optionClicked = GamePlayCommonGUI.instance.MysteryItemClicked(Variables.mysteryCheeseAmount);
            if (!optionClicked)
            {
                return;
            }
            // The stored cheese index starts at 1 and the pick at 0. For example, with Cheese_2
            // selected, 1 is passed as the excluded value, and a pick of 2 loads Cheese_3 and
            // stores 3.
            int randomIndex = MakerUtility.GetRandomNumberExcept(PizzaMakerManagerScript.instance.selectedCheeseIndex - 1, 3, CheeseItem.noOfItemsGenerated);
            PizzaMakerManagerScript.instance.selectedCheeseTexture = Resources.Load("Cheese/Cheese_" + (randomIndex + 1).ToString()) as Texture2D;
            PizzaMakerManagerScript.instance.selectedCheeseBakedTexture = Resources.Load("Cheese/Cheese_" + (randomIndex + 1).ToString() + "_Baked") as Texture2D;
            PizzaMakerManagerScript.instance.selectedCheeseIndex = randomIndex + 1;
        }
        GamePlayCommonGUI.instance.HideNextButton();
        SelectionScreenScript.instance.StopPulsatingTopTab();
        PrepareForSpread();
        cheese.SetActive(true);        
        cheese.GetComponent<Renderer>().material.mainTexture = PizzaMakerManagerScript.instance.selectedCheeseTexture;
        GamePlayCommonGUI.instance.isMysteryClicked = false;
        Invoke("StartDrawing", 0.5f);
    }

    public IEnumerator ShowEffectRoutine()
    {
        yield return new WaitForSeconds(0.5f);
        springPanelScript.target = new Vector3(-1700, 0, 0);
        springPanelScript.strength = 10000;
        springPanelScript.enabled = true;
        yield return new WaitForSeconds(0.5f);
        springPanelScript.target = new Vector3(0f, 0f, 0);
        springPanelScript.strength = 2;
        springPanelScript.enabled = true;
        yield return new WaitForSeconds(2f);
        springPanelScript.strength = 8;
    }

    void PrepareForSpread()
    {       
        sourceBaseTex = maskTexture;        
        // Destroys the copy from an earlier pick before making a new one; the mask must be
        // readable for GetPixels to work on the copy.
        if (baseTex != null) Destroy(baseTex);
        baseTex = Instantiate(sourceBaseTex);
        sauceMask.material.mainTexture = baseTex;
        // Only the length of this array is used later, as the denominator of the completion
        // percentage.
        initialColorarray = baseTex.GetPixels(0, 0, baseTex.width, baseTex.height);
        tex = baseTex;        
    }

    void StartDrawing()
    {
        shouldDraw = true;
        count = 0;
        handTool.SetActive(true);
        InvokeRepeating("CalculateCompletePercentage", 0f, 1f);
    }

    void Update()
    {
        if (SelectionScreenScript.instance.isShown)
        {
            GamePlayCommonGUI.instance.HideNextButton();
            cheese.SetActive(false);
        }
        if (!shouldDraw)
            return;
        if (Input.GetMouseButton(0))
        {
            // The hint hand goes away at the first press.
            handTool.SetActive(false);
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (maskCollider.Raycast(ray, out hit, Mathf.Infinity))
            {
                if (hit.collider.name != maskCollider.name)
                {
                    return;
                }
                Vector2 textureTarget;
                // Maps the hit point to texels by its fraction across the collider's bounds, then
                // subtracts the radius so the value is the lower-left corner of a 50×50 block. A
                // hit at the centre of a 512-wide texture gives 256 − 25 = 231.
                textureTarget.x = (hit.point.x - hit.collider.bounds.min.x) / hit.collider.bounds.size.x * tex.width - (int)radius;
                textureTarget.y = (hit.point.y - hit.collider.bounds.min.y) / hit.collider.bounds.size.y * tex.height - (int)radius;

                // The clamps keep the block inside the texture, so near an edge the erased circle
                // is centred on the shifted block rather than exactly under the touch.
                textureTarget.x = Mathf.Max(0, textureTarget.x);
                textureTarget.y = Mathf.Max(0, textureTarget.y);
                textureTarget.x = Mathf.Min(tex.width - (int)radius * 2, textureTarget.x);
                textureTarget.y = Mathf.Min(tex.height - (int)radius * 2, textureTarget.y);

                Vector2 originalTouchpoint = new Vector2(textureTarget.x + (int)radius, textureTarget.y + (int)radius);
                
                Color[] colorArray = tex.GetPixels((int)textureTarget.x, (int)textureTarget.y, (int)radius * 2, (int)radius * 2);
                for (int x = 0; x < radius * 2; x++)
                {
                    for (int y = 0; y < radius * 2; y++ )
                    {
                        Vector2 originalTextureCoord = new Vector2(textureTarget.x + x, textureTarget.y + y);
                        float dist = Vector2.Distance(originalTextureCoord, originalTouchpoint);
                        if (dist < radius)
                        {
                            // GetPixels rows run along x, so this index swaps x and y; because the
                            // block is square and the circle is centred in it, the same texels are
                            // cleared either way.
                            colorArray[x * (int)radius * 2 + y].a = 0;
                        }
                    }
                }               
                tex.SetPixels((int)textureTarget.x, (int)textureTarget.y, (int)radius * 2, (int)radius * 2, colorArray);
                // Apply uploads the edited pixels to the GPU; it runs 0.02 s later in a coroutine,
                // which also starts the drawing sound.
                StartCoroutine(ApplyTexture(tex));               
            }
        }
        else if (drawSFX && drawSFX.isPlaying)
            drawSFX.Stop();
    }

    IEnumerator ApplyTexture(Texture2D texture)
    {
        yield return new WaitForSeconds(0.02f);
        if (drawSFX && !drawSFX.isPlaying)
            drawSFX.Play();
        texture.Apply();
    }

    void CalculateCompletePercentage()
    {
        if (!shouldDraw)
            return;
        count = 0;
        Color[] colorArray = baseTex.GetPixels(0, 0, baseTex.width, baseTex.height);
        // Only every fifth texel is checked, and texels already transparent in the mask count as
        // spread. Example: a 100×100 mask has 10,000 texels, of which 2,000 are sampled, and 1,700
        // transparent ones give 85 percent, which ends the screen.
        for (int i = 0; i < colorArray.Length; i += 5)
        {
            if (colorArray[i].a == 0)
                count++;
        }
        percentageComplete = ((float)count / ((float)initialColorarray.Length / 5)) * 100;
        if (percentageComplete > 80)
        {
            OnSauceSpreadingDone();
        }
    }

    void OnSauceSpreadingDone()
    {
        // Cleared first so Update and the still-repeating completion check stop acting; every
        // texel is then made transparent so patches left below the threshold vanish.
        shouldDraw = false;
        Color[] clearedPixels = baseTex.GetPixels(0, 0, baseTex.width, baseTex.height);
        for (int i = 0; i < clearedPixels.Length; i++)
        {
            clearedPixels[i].a = 0;
        }
        tex.SetPixels(0, 0, baseTex.width, baseTex.height, clearedPixels);
        tex.Apply();
        OnScreenDone();
    }

    void OnScreenDone()
    {
        GamePlayCommonGUI.instance.OnScreenDone(true);
    }

    IEnumerator WaitToShowInterstitial()
    {        
        yield return new WaitForSeconds(0.5f);
        if (TTCommon.Instance != null && Game.noAdsUnlocked != 1)
            TTCommon.Instance.ShowInterstitial(TTCommon.kInterstitialKey, false);
    }
}
