/*
 * Shows its lock object while locked, synced through the Locked setter, and unlocks itself when a
 * purchase completes while it is enabled. The unlock tests the purchase state of the current game
 * type, not the item that was bought.
 */
using UnityEngine;

public class LockableItem : MonoBehaviour
{
    [SerializeField]
    protected GameObject _lockObj;
    /// <summary>
    /// This is the inspector value only; the lock object is not synced to it until Locked is
    /// assigned.
    /// </summary>
    [SerializeField]
    private bool _locked = true;
    public bool Locked
    {
        get { return _locked; }
        set
        {
            _locked = value;
            _lockObj.SetActive(_locked);
        }
    }

    void OnEnable()
    {
        Unibiller.onPurchaseCompleteEvent += HandlePurchaseCompleteEvent;
    }

    void OnDisable()
    {
        Unibiller.onPurchaseCompleteEvent -= HandlePurchaseCompleteEvent;
    }

    void HandlePurchaseCompleteEvent(Unibill.PurchaseEvent e)
    {
        if (e.PurchasedItem != null && Game.isPurchased(Game.currentGameType))
        {
            Locked = false;
        }
    }
}
