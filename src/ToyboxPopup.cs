using UnityEngine;

/// <summary>
/// Lists the toy items of a mini game and pauses the game while it is open. Awake sets the time
/// scale to 0, and WillDismiss sets it back to 1. Show checks its inputs, pushes the popup and
/// pairs each item with the model definition at the same index.
/// </summary>
public class ToyboxPopup : Popup
{
    private const string PopupPrefabName = "Popups/Popup_Toybox";

    [SerializeField]
    private Transform _contentTransform;

    private ToyItem[] _items;

    public ToyItem[] Items
    {
        get
        {
            if (_items == null)
            {
                // Items are looked up under the content transform on first access and cached from
                // then on.
                _items = _contentTransform.GetComponentsInChildren<ToyItem>();
            }

            return _items;
        }
    }

    protected override void Awake()
    {
        base.Awake();

        Time.timeScale = 0;
    }

    protected override void WillDismiss()
    {
        Time.timeScale = 1;
    }

    public static ToyboxPopup Show(string miniGameName, PrizeModel model)
    {
        if (string.IsNullOrEmpty(miniGameName))
        {
            throw new System.ApplicationException("No miniGameName set for PlayerPrefs key.");
        }

        if (model.Definitions == null || model.Definitions.Length == 0)
        {
            throw new System.ApplicationException("No/invalid definitions found.");
        }

        ToyboxPopup popup = MenuStack.PushPopup<ToyboxPopup>(PopupPrefabName);

        if (popup == null)
        {
            throw new System.ApplicationException("No ToyboxPopup component found.");
        }

        if (model.Definitions.Length != popup.Items.Length)
        {
            // On a count mismatch, the popup is destroyed before the exception is thrown so that
            // it does not stay on screen.
            Destroy(popup.gameObject);
            throw new System.ApplicationException("model.Definitions.Length != popup.Items.Length" + model.Definitions.Length + "  " + popup.Items.Length);
        }

        for (int i = 0; i < popup.Items.Length; ++i)
        {
            // Items and definitions are matched by index, so their order in the hierarchy has to
            // match the order in the model.
            popup.Items[i].Set(miniGameName, model.Atlas, model.Definitions[i]);
        }

        return popup;
    }
}
