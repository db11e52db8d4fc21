/*
 * Topping selection screen. Start puts the dough and cheese chosen on earlier screens onto their
 * renderers, fills the selection list from pizzaToppingPrefab and, after 0.2 s, enables the
 * mystery button for this screen. A pick closes the list. A mystery pick first goes through
 * MysteryItemClicked with the mystery amount and then swaps in a random other topping, while a
 * declined offer leaves the screen as it is. The screen then ends.
 */
using UnityEngine;

public class PMScreen6Manager : MonoBehaviour 
{
    public Renderer dough;
    public Renderer sauce;
    public GameObject cheese;
    public GameObject pizzaToppingPrefab;
    public Transform pizzatoppings;
    public Texture2D topTabGFX;

    void Start()
    {
        dough.material.mainTexture = PizzaMakerManagerScript.instance.flattenedDough[PizzaMakerManagerScript.instance.selectedDoughIndex];
        cheese.GetComponent<Renderer>().material.mainTexture = PizzaMakerManagerScript.instance.selectedCheeseTexture;
        // Reset before populating, as the mystery pick passes this counter to the random helper.
        PizzaToppingItem.noOfItemsGenerated = 0;

        SelectionScreenScript.instance.PopulateScrollListWithItem(pizzaToppingPrefab, 3, 3, false, true, string.Empty, topTabGFX, false, SelectionScreenType.Standard);
        SelectionScreenScript.instance.scriptToInvokeWhenItemClicked = this;
        SelectionScreenScript.instance.methodToCallOnItemClicked = "OnSelectionChanged";
        Invoke("SetMysteryButton", 0.2f);
    }

    void OnDestroy()
    {
        // Clears the callback so the shared GUI no longer points at this destroyed screen.
        GamePlayCommonGUI.instance.scriptToCallOnMysteryButtonClicked = null;
    }

    void SetMysteryButton()
    {
        GamePlayCommonGUI.instance.mysteryButton.SetActive(true);
        GamePlayCommonGUI.instance.scriptToCallOnMysteryButtonClicked = this;
    }

    public void OnSelectionChanged()
    {
        if (SelectionScreenScript.instance.isShown)
            SelectionScreenScript.instance.BringItBack();       
        if (GamePlayCommonGUI.instance.isMysteryClicked)
        {
            bool optionClicked = GamePlayCommonGUI.instance.MysteryItemClicked(Variables.mysteryFlavorAmount);
            if (!optionClicked)
            {
                return;
            }
            // A random topping other than the current one; the pick is 0-based, while the stored
            // index and resource names start at 1.
            int randomIndex = MakerUtility.GetRandomNumberExcept(PizzaMakerManagerScript.instance.selectedToppingIndex - 1, 3, PizzaToppingItem.noOfItemsGenerated);
            PizzaMakerManagerScript.instance.selectedToppingTexture = Resources.Load("PizzaToppings/Topping_" + (randomIndex + 1).ToString()) as Texture2D;
            PizzaMakerManagerScript.instance.selectedBakedToppingTexture = Resources.Load("PizzaToppings/Topping_" + (randomIndex + 1).ToString() + "_Baked") as Texture2D;
            PizzaMakerManagerScript.instance.selectedToppingIndex = randomIndex + 1;
        }
        // Reset on every pick so the next selection is treated as a plain one.
        GamePlayCommonGUI.instance.isMysteryClicked = false;
        OnScreenDone();
    }

    void OnScreenDone()
    {
        // Detaches the toppings to the scene root, so they no longer move or get destroyed with
        // their former parent.
        pizzatoppings.parent = null;
        GamePlayCommonGUI.instance.OnScreenDone(false);
    }
}
