// Stand-in for the store's billing service behind OpenIABPlugin (the app store's in-app billing
// that the OpenIAB plug-in reaches on the phone). There is no store here, and it answers unpaid:
// a purchase succeeds, and a product is owned, only after a test's own call (Pay, Own); it knows
// a product's price only when the host or a test gives one (SetPrice); without internet
// (iPhoneSettings) it knows no price and sells nothing. Like a plug-in's native side, it answers
// by message to the asking object in the next frame; each request is traced as "billing ...".
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class BillingService
{
	static Dictionary<string, string> s_prices = new Dictionary<string, string>();
	static HashSet<string> s_paying = new HashSet<string>(), s_owned = new HashSet<string>();

	/// <summary>Host or test: the store lists the product at this price.</summary>
	public static void SetPrice(string sku, string price) { s_prices[sku] = price; }
	/// <summary>Test only: the user pays in the product's next purchase dialog.</summary>
	public static void Pay(string sku) { s_paying.Add(sku); }
	/// <summary>Test only: the account owns the product already (bought before, or elsewhere).</summary>
	public static void Own(string sku) { s_owned.Add(sku); }

	static bool Online { get { return iPhoneSettings.internetReachability != iPhoneNetworkReachability.NotReachable; } }

	/// <summary>Answers OnPrice with the product's listed price, empty when there is none.</summary>
	public static void QueryPrice(MonoBehaviour asker, string sku)
	{
		string price;
		if (!Online || !s_prices.TryGetValue(sku, out price)) price = "";
		Answer(asker, "price " + sku + ": " + price, "OnPrice", price);
	}

	/// <summary>The purchase dialog: OnPurchaseSucceeded (and owned) when the user pays, else OnPurchaseFailed.</summary>
	public static void Purchase(MonoBehaviour asker, string sku)
	{
		bool paid = Online && s_paying.Remove(sku);
		if (paid) s_owned.Add(sku);
		Answer(asker, "purchase " + sku + ": " + (paid ? "paid" : "unpaid"), paid ? "OnPurchaseSucceeded" : "OnPurchaseFailed", sku);
	}

	/// <summary>Answers OnInventory with the products the account owns.</summary>
	public static void QueryInventory(MonoBehaviour asker)
	{
		string[] owned = Online ? s_owned.OrderBy(s => s).ToArray() : new string[0];
		Answer(asker, "inventory: " + string.Join(", ", owned), "OnInventory", owned);
	}

	static void Answer(MonoBehaviour asker, string trace, string message, object value)
	{
		Host.Trace("billing " + trace);
		asker.StartCoroutine(Send(asker, message, value));
	}
	static IEnumerator Send(MonoBehaviour asker, string message, object value)
	{
		yield return null;
		asker.SendMessage(message, value);
	}
}
