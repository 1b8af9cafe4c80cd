// Stand-in for the Google Play billing plug-in (GoogleIAB, GoogleIABManager's events, GooglePurchase,
// GoogleSkuInfo). It prints each call and answers unpaid: a purchase fails and the inventory holds
// nothing bought. Only a test's own call to AnswerPaidForTests makes it answer paid. Listeners of
// scripts destroyed with an unloaded scene are not called.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GooglePurchase { public string productId; }
public class GoogleSkuInfo { public string productId, price; }

public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string, int> purchaseFailedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	/// <summary>Listeners whose script was destroyed with an unloaded scene are not called.</summary>
	internal static void Raise(Delegate handlers, params object[] args)
	{
		foreach (var h in handlers?.GetInvocationList() ?? new Delegate[0])
			if (!(h.Target is UnityEngine.Object o) || o) h.DynamicInvoke(args);
	}

	internal static void Supported(bool yes) { if (yes) Raise(billingSupportedEvent); else Raise(billingNotSupportedEvent, "billing stand-in"); }
	internal static void Purchased(GooglePurchase p) => Raise(purchaseSucceededEvent, p);
	internal static void PurchaseFailed(string error) => Raise(purchaseFailedEvent, error, 1);
	internal static void Inventory(List<GooglePurchase> owned) => Raise(queryInventorySucceededEvent, owned, new List<GoogleSkuInfo>());
	internal static void Consumed(GooglePurchase p) => Raise(consumePurchaseSucceededEvent, p);
	internal static void ConsumeFailed(string error) => Raise(consumePurchaseFailedEvent, error);
}

public static class GoogleIAB
{
	static bool paid;
	static readonly List<string> owned = new List<string>();

	/// <summary>For tests only: makes purchases succeed. No start, setting or scene calls it.</summary>
	public static void AnswerPaidForTests(bool answerPaid) { paid = answerPaid; owned.Clear(); }

	public static void init(string publicKey) { Debug.Log("[GoogleIAB] init"); GoogleIABManager.Supported(true); }

	public static void queryInventory(string[] skus)
	{
		Debug.Log("[GoogleIAB] queryInventory " + skus.Length + " skus");
		GoogleIABManager.Inventory(owned.Select(s => new GooglePurchase { productId = s }).ToList());
	}

	public static void purchaseProduct(string sku)
	{
		Debug.Log("[GoogleIAB] purchaseProduct " + sku + (paid ? ": paid" : ": unpaid"));
		if (!paid) { GoogleIABManager.PurchaseFailed("unpaid"); return; }
		owned.Add(sku);
		GoogleIABManager.Purchased(new GooglePurchase { productId = sku });
	}

	public static void consumeProduct(string sku)
	{
		Debug.Log("[GoogleIAB] consumeProduct " + sku);
		if (!owned.Remove(sku)) { GoogleIABManager.ConsumeFailed("not owned: " + sku); return; }
		GoogleIABManager.Consumed(new GooglePurchase { productId = sku });
	}
}
