/*
 * Runs the straw step. It turns the selection screen's top tab into a switch between a normal and
 * a fancy straw wheel. The straw texture on SodaMachineMakerManager follows whichever wheel is
 * active. A locked wheel item disables Next and opens the store instead of changing the straw.
 */
using UnityEngine;

/// <summary>
/// Handles the screen where the player selects the straw texture
/// </summary>
public class SMScreen5Manager : MonoBehaviour
{
    [SerializeField]
    SelectionWheel _normalWheel;
    [SerializeField]
    SelectionWheel _fancyWheel;

	void Start ()
	{
        EventDelegate topTabClickDelegate = new EventDelegate(this, "SwitchWheels");
        // Detaches the tab's usual show and hide handler so a tab click only swaps the wheels.
        SelectionScreenScript.instance.selectionButton.GetComponent<UIButton>().onClick.Remove(new EventDelegate(SelectionScreenScript.instance, "MyButtonClicked"));
		SelectionScreenScript.instance.selectionButton.SetActive(true);
		SelectionScreenScript.instance.selectionButton.GetComponent<UITexture>().mainTexture = SodaMachineMakerManager.instance.strawTopTabGFX;
		SelectionScreenScript.instance.selectionButton.GetComponent<UIButton>().onClick.Add(topTabClickDelegate);

        // Starts with the first normal straw so Next is valid before any choice.
        SodaMachineMakerManager.instance.selectedStrawTexture = _normalWheel.Items[0].ItemTexture;
		GamePlayCommonGUI.instance.EnableNextButton(true);
	}

    public void SetStrawTexture(WheelItem item)
    {
        GamePlayCommonGUI.instance.EnableNextButton(!item.Locked);

        // A locked item leaves the previous straw in place.
        if (item.Locked)
            GamePlayCommonGUI.instance.ShowMakerStore();
        else
            SodaMachineMakerManager.instance.selectedStrawTexture = item.ItemTexture;
    }

    void SwitchWheels()
    {
        // Both wheels are flipped, so if exactly one starts active, exactly one stays active. The
        // texture is then taken from whichever wheel ends up active.
        _normalWheel.gameObject.SetActive(!_normalWheel.gameObject.activeSelf);
        if (_normalWheel.gameObject.activeSelf)
            SodaMachineMakerManager.instance.selectedStrawTexture = _normalWheel.SelectedItem.ItemTexture;

        _fancyWheel.gameObject.SetActive(!_fancyWheel.gameObject.activeSelf);
        if (_fancyWheel.gameObject.activeSelf)
            SodaMachineMakerManager.instance.selectedStrawTexture = _fancyWheel.SelectedItem.ItemTexture;
    }
}
