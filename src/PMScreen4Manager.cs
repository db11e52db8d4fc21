/*
 * Cheese selection screen. Start fills the shared selection list from cheesePrefab and registers
 * OnSelectionChanged by name as its click callback. 0.2 s later the mystery button is shown and
 * the list plays a short slide effect. A pick closes the list, ends the screen at once and scales
 * the chosen cheese in half a second later. While the list is open, LateUpdate keeps the cheese
 * and the next button hidden.
 */
using UnityEngine;
using System.Collections;

public class PMScreen4Manager : MonoBehaviour
{
    public GameObject cheese;
    SpringPanel springPanelScript;
    public GameObject cheesePrefab;
    public Texture2D topTabGFX;
    bool isFinished;

    void Start()
    {
        springPanelScript = SelectionScreenScript.instance.scrollView.gameObject.GetComponent<SpringPanel>();
        SelectionScreenScript.instance.PopulateScrollListWithItem(cheesePrefab, 8, 1, false, true, string.Empty, topTabGFX, false, SelectionScreenType.SingleRowHorizontal);
        SelectionScreenScript.instance.scriptToInvokeWhenItemClicked = this;
        SelectionScreenScript.instance.methodToCallOnItemClicked = "OnSelectionChanged";
        Invoke("SetMysteryButton", 0.2f);
        cheese.SetActive(false);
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

        SelectionScreenScript.instance.StopPulsatingTopTab();
        StartCoroutine(ShowCheese());
        OnScreenDone();
    }

    IEnumerator ShowCheese()
    {
        yield return new WaitForSeconds(0.5f);
        if (!cheese.activeSelf)
            cheese.SetActive(true);
        iTween.ScaleFrom(cheese, Vector3.zero, 1);
        // The texture is read after the wait, so it reflects whatever choice is stored by the time
        // the cheese appears.
        cheese.GetComponent<Renderer>().material.mainTexture = PizzaMakerManagerScript.instance.selectedCheeseTexture;
    }

    void LateUpdate()
    {
        if (SelectionScreenScript.instance.isShown)
        {
            GamePlayCommonGUI.instance.HideNextButton();
            cheese.SetActive(false);
        }
    }

    public IEnumerator ShowEffectRoutine()
    {
        yield return new WaitForSeconds(0.5f);
        // Snaps the panel 1700 units left with a very stiff spring, then lets it drift back to 0
        // with a weak one, and finally sets a moderate strength for normal scrolling.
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

    void OnScreenDone()
    {
        GamePlayCommonGUI.instance.OnScreenDone(false);
    }
}
