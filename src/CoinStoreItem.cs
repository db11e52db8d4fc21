/*
 * Sells one coin pack. On enable it fills in the amount label and, when billing is initialised,
 * the localized price from the catalog, then subscribes to purchase events. A tap fires the
 * purchase-began event and starts the purchase under PurchaseKey. When a completed purchase
 * carries that same id, the coins are added and the completed event fires.
 */
using UnityEngine;
using UnityEngine.Events;

public class CoinStoreItem : MonoBehaviour {

    [SerializeField]
    private string _iOSKey;
    public string PurchaseKey {
        get {
            return _iOSKey;
        }
    }

    [SerializeField]
    private int _coinAmount;

    [SerializeField]
    private UILabel _amountLabel;
    [SerializeField]
    private UILabel _priceLabel;

    [SerializeField]
    private UnityEvent _onPurchaseBegan = new UnityEvent ();
    [SerializeField]
    private UnityEvent _onPurchaseCompleted = new UnityEvent ();

    void OnEnable()
    {
        if(Unibiller.Initialised)
        {
            var item = Unibiller.GetPurchasableItemById(PurchaseKey);
            if(item != null) {
                _priceLabel.text = item.localizedPriceString;
            }
        }

        // The format groups thousands: 12000 becomes "12,000 Coins", using the current culture's
        // separator, and 5 becomes "5 Coins".
        _amountLabel.text = string.Format ("{0:#,###0}", _coinAmount) + " Coins";

        Unibiller.onPurchaseCompleteEvent += OnPurchaseComplete;
        Unibiller.onPurchaseDeferred += OnPurchaseDeferred;
        Unibiller.onPurchaseFailed += OnPurchaseFailed;
    }

    void OnDisable()
    {
        Unibiller.onPurchaseCompleteEvent -= OnPurchaseComplete;
        Unibiller.onPurchaseDeferred -= OnPurchaseDeferred;
        Unibiller.onPurchaseFailed -= OnPurchaseFailed;
    }

    void OnPurchaseComplete (Unibill.PurchaseEvent e) {
        // Every enabled item hears every purchase, so matching the id ensures only the bought
        // pack's amount is added.
        if (e != null && e.PurchasedItem.Id == PurchaseKey) {
			AudioManager.Play("coin_purchase_press");
            Game.NumCoins += _coinAmount;
            _onPurchaseCompleted.Invoke ();      
        }
    }

    void OnPurchaseDeferred (PurchasableItem e) {
        Debug.Log ("OnPurchaseDeferred");
    }

    void OnPurchaseFailed (Unibill.PurchaseFailedEvent e) {
    }

    public void OnClick () {
        AudioManager.Play ("buttons");
        _onPurchaseBegan.Invoke ();
				
		if(Game.isTestIAPEnabled) {
			OnPurchaseComplete(null);
		} else {
			
	        InAppBridge.instance.InitiateProductPurchase (PurchaseKey, "Coin_Store");
		}
		
		
    }
}
