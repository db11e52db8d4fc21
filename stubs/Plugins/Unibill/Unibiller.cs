// Stand-in for Unibill's Unibiller (billing plug-in, not in the repo): Initialise reads the project's product ids from
// Resources/products.txt beside the program; there is no store, so a purchase always fails (onPurchaseFailed) and only
// a test's own CompletePurchaseForTest call completes one; restoring reports the products a test marked as owned, on a
// later frame, as a store answers after the call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Unibill;
using UnityEngine;

public static class Unibiller
{
	static readonly Dictionary<string, PurchasableItem> items = new Dictionary<string, PurchasableItem>();

	public static bool Initialised { get; private set; }

	public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
	public static event Action<PurchaseFailedEvent> onPurchaseFailed;
	// Never raised: without a store no purchase waits for approval.
	public static event Action<PurchasableItem> onPurchaseDeferred;

	// The argument (extra products made at run time) is not used; the game passes null.
	public static void Initialise(object runtimeProducts = null)
	{
		items.Clear();
		foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "products.txt")))
		{
			string id = line.Trim();
			if (id.Length > 0) items[id] = new PurchasableItem(id);
		}
		Initialised = true;
		Debug.Log("Unibiller initialised with " + items.Count + " products (no store)");
	}

	public static PurchasableItem GetPurchasableItemById(string id)
	{
		PurchasableItem item;
		return id != null && items.TryGetValue(id, out item) ? item : null;
	}

	public static void initiatePurchase(PurchasableItem item, string developerPayload = "")
	{
		if (item == null)
		{
			Debug.LogError("Unibiller: no such product to purchase");
			return;
		}
		Debug.Log("Unibiller: purchase of " + item.Id + " failed, no store");
		if (onPurchaseFailed != null)
			onPurchaseFailed(new PurchaseFailedEvent(item, Initialised ? PurchaseFailureReason.ItemUnavailable : PurchaseFailureReason.BillerNotReady));
	}

	// For tests only: the store lists the product at this price, e.g. ("$0.99", "USD"), as a store does after Initialise.
	public static void SetPriceForTest(string id, string price, string currency)
	{
		PurchasableItem item = GetPurchasableItemById(id);
		item.localizedPriceString = price;
		item.isoCurrencySymbol = currency;
	}

	// For tests only: the products the player's store account owns (none unless a test adds them).
	public static readonly List<string> OwnedForTest = new List<string>();

	// A restore reports each owned product as paid on the next frame, as a store does; with none owned it restores nothing.
	public static void restoreTransactions()
	{
		Debug.Log("Unibiller: restoring " + OwnedForTest.Count + " owned products");
		var answer = new GameObject("Unibiller restore").AddComponent<StoreAnswer>();
		UnityEngine.Object.DontDestroyOnLoad(answer.gameObject);
		answer.StartCoroutine(answer.Report(OwnedForTest.ToArray()));
	}

	sealed class StoreAnswer : MonoBehaviour
	{
		internal IEnumerator Report(string[] owned)
		{
			yield return null;
			foreach (string id in owned) CompletePurchaseForTest(id);
			Destroy(gameObject);
		}
	}

	// For tests only: the store reports the product (null for an unknown id) as paid for.
	public static void CompletePurchaseForTest(string id)
	{
		if (onPurchaseCompleteEvent != null) onPurchaseCompleteEvent(new PurchaseEvent(GetPurchasableItemById(id)));
	}

	// For tests only: back to before Initialise, with no listeners.
	public static void ResetForTest()
	{
		items.Clear();
		Initialised = false;
		OwnedForTest.Clear();
		onPurchaseCompleteEvent = null;
		onPurchaseFailed = null;
		onPurchaseDeferred = null;
	}
}
