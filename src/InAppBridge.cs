/*
 * Starts every purchase: it records the store name and logs the click with the product ID. In test
 * mode it then grants the product at once through GlobalObject; otherwise it asks the billing
 * library to buy it.
 */
using UnityEngine;

public class InAppBridge : MonoBehaviour
{
    public static InAppBridge instance;
    [HideInInspector]
    public string lastStoreName;

    void Awake()
    {
        instance = this;
    }

    internal void InitiateProductPurchase(string productId, string storeName)
    {
        lastStoreName = storeName;
        TTCommon.LogEvent(storeName, false, "Clicks", productId);

        if (Game.isTestIAPEnabled)
        {
            GlobalObject.instance.PurchaseSuccessfulID(productId);
        }
        else
        {
            Unibiller.initiatePurchase(Unibiller.GetPurchasableItemById(productId), string.Empty);
        }
    }
}   
