/*
 * Keeps a label showing the saved coin balance, formatted with thousands separators such as 1,234.
 * The static instance lets the NumCoins setter refresh the label, and it is cleared on destroy.
 */
using UnityEngine;

public class CommonCoinStuffs : MonoBehaviour
{
    public static CommonCoinStuffs instance;
    [SerializeField]
    private UILabel _label;

    private void Awake()
    {
        instance = this;
        UpdateFreakinCoinLabel();
    }

    private void OnDestroy()
    {
        instance = null;
    }

    public void UpdateFreakinCoinLabel() { _label.text = Game.NumCoins.ToString("#,###0"); }
}
