// Stand-in for the AndroidIab Google Play billing plugin (not the plugin; the store is not here).
// It answers unpaid: a purchase flow fails as cancelled unless a test's own call has made the next
// one pay. The inventory holds the paid purchases not yet consumed.
using System;
using System.Collections.Generic;

public class IabResult
{
	public readonly bool isSuccess;
	readonly string message;

	internal IabResult(bool isSuccess, string message)
	{
		this.isSuccess = isSuccess;
		this.message = message;
	}

	public override string ToString() { return (isSuccess ? "success: " : "failure: ") + message; }
}

public class Purchase
{
	readonly string sku, json;

	internal Purchase(string sku, string json)
	{
		this.sku = sku;
		this.json = json;
	}

	public string GetSku() { return sku; }
	public string GetOriginalJson() { return json; }
	public string GetSignature() { return "unsigned"; }
}

public class Inventory
{
	readonly Dictionary<string, Purchase> purchases;

	internal Inventory(Dictionary<string, Purchase> purchases) { this.purchases = purchases; }

	public Purchase GetPurchase(string sku) { return purchases.TryGetValue(sku, out var p) ? p : null; }
}

public static class AndroidIab
{
	static readonly Dictionary<string, Purchase> owned = new Dictionary<string, Purchase>();
	static bool payNext;
	static int orders;

	/// <summary>For tests only: the next purchase flow pays.</summary>
	public static void TestPaysNextPurchase() { payNext = true; }

	public static void EnableDebug(bool enable, string tag) { }
	public static void Init(string publicKey) { }

	public static void StartSetup(Action<IabResult> callback) { callback(new IabResult(true, "Setup successful.")); }

	public static void LaunchPurchaseFlow(string sku, int requestCode, Action<IabResult, Purchase> callback, string payload)
	{
		Console.WriteLine("billing: buy " + sku + (payNext ? ", paid" : ", cancelled"));
		if (!payNext)
		{
			callback(new IabResult(false, "User canceled."), null);
			return;
		}
		payNext = false;
		orders++;
		var p = new Purchase(sku, "{\"orderId\":\"" + orders + "\",\"productId\":\"" + sku + "\",\"developerPayload\":\"" + payload + "\"}");
		owned[sku] = p;
		callback(new IabResult(true, "Success"), p);
	}

	public static void ConsumeAsync(Purchase purchase, Action<Purchase, IabResult> callback)
	{
		bool had = owned.Remove(purchase.GetSku());
		callback(purchase, new IabResult(had, had ? "Successful consume" : "Item not owned"));
	}

	public static void QueryInventoryAsync(Action<IabResult, Inventory> callback)
	{
		callback(new IabResult(true, "Inventory refresh successful."), new Inventory(owned));
	}

	internal static void Reset()
	{
		owned.Clear();
		payNext = false;
		orders = 0;
	}
}
