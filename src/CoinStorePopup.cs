/*
 * Opens the coin store by pushing its prefab onto MenuStack and returns whatever PushPopup yields;
 * the close button can be shown or hidden separately.
 */
using UnityEngine;

public class CoinStorePopup : Popup  
{
    private const string PopupPrefabName = "Popups/Popup_CoinStore";

    [SerializeField]
    private GameObject _closeButtonObj;
    public void ShowCloseButton(bool show)
    {
        _closeButtonObj.SetActive(show);
    }

    public static CoinStorePopup Show()
    {
        return MenuStack.PushPopup<CoinStorePopup>(PopupPrefabName);
    }
}
