/*
 * Tests IAPPurchase on a purchase scene built as that script expects. BillingService is set up per
 * test with a price and an unpaid, paid or owned product. Game.Saw and Host.Records show which
 * store calls and saves happened. After a purchase, NewAnimalsKept loads a Setting scene to see
 * whether PurchaseCheck keeps the new animals. The last test counts how often PopUpBG shows its
 * pop-up over repeated intro loads, before and after buying.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PurchaseTests
{
	static IAPPurchase s_iap;
	/// <summary>
	/// These are set inside the Purchase builder, so every Open or scene reload replaces them.
	/// </summary>
	static GameObject s_buy, s_reload, s_arrow;

	static GameObject Sprite(string name, GameObject parent)
	{
		GameObject go = Game.Object(name, typeof(MeshRenderer));
		if (parent) go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>The purchase scene as IAPPurchase finds it, started in a language with the store's price (null: none).</summary>
	static void Open(string lang, string price, bool online = true)
	{
		Game.Reset();
		// Offline is simulated by marking the device unreachable before the scene loads.
		if (!online) iPhoneSettings.internetReachability = iPhoneNetworkReachability.NotReachable;
		PlayerPrefs.SetString("LangWords", lang);
		// With a null price the store has no price for the product.
		if (price != null) BillingService.SetPrice(OpenIABPlugin.s_productId, price);
		Host.RegisterScene("Menu", () => { });
		Host.RegisterScene("Purchase", () =>
		{
			Game.Camera();
			foreach (string n in new[] { "AnimalsSet1", "MonkeyFishPig", "purchased" }) Game.Object(n);
			Game.Object("DarkObj", typeof(MeshRenderer), typeof(H_UI_DarkObj));
			s_arrow = Game.Box("LANG_ARROW", new Vector3(-3, 2, 0));
			s_buy = Game.Box("buyButton", new Vector3(0, -2, 0));
			s_reload = Game.Box("Reload", new Vector3(3, -2, 0));
			s_iap = Game.Object("IAP").AddComponent<IAPPurchase>();
			s_iap.goback = s_arrow;
			s_iap.goback_arrow = Sprite("arrow", s_arrow);
			s_iap.goback_arrowactive = Sprite("arrow_active", s_arrow);
			s_iap.buyButton = Sprite("buy", s_buy);
			s_iap.buyButtonactive = Sprite("buy_active", s_buy);
			s_iap.purchasedButton = Sprite("purchasedText", null);
			s_iap.reloadbtn = s_reload;
			s_iap.tm = Sprite("price", null).AddComponent<TextMesh>();
			s_iap.openiab = Game.Object("openiab", typeof(OpenIABPlugin));
		});
		Host.LoadScene("Purchase", false);
		// The scene runs for 0.2 s before the test looks at it.
		Host.Run(0.2f);
	}

	/// <summary>The new animals bought on the store, paid by the test's own call.</summary>
	internal static void Buy()
	{
		Open("en", "$1.99");
		BillingService.Pay(OpenIABPlugin.s_productId);
		Game.Touch(s_buy);
		Host.Step();
	}

	/// <summary>
	/// The camera's first child is the blocking collider that IAPPurchase turns on while a store
	/// call is pending.
	/// </summary>
	static Collider Wall() { return Camera.main.transform.GetChild(0).collider; }
	static bool ButtonsShown() { return s_buy.activeSelf && s_reload.activeSelf && s_iap.tm.renderer.enabled; }
	static bool ButtonsHidden() { return !s_buy.activeSelf && !s_reload.activeSelf && !s_iap.tm.renderer.enabled; }

	/// <summary>The Setting scene's new animals behind PurchaseCheck: true when they are kept.</summary>
	static bool NewAnimalsKept()
	{
		GameObject animals = null, collider = null;
		Host.RegisterScene("Setting", () =>
		{
			animals = Game.Object("MonkeyFishPig_Setting");
			collider = Game.Box("goMonkey", Vector3.zero);
			PurchaseCheck check = Game.Object("PurchaseCheck").AddComponent<PurchaseCheck>();
			check.threenewanimal = animals;
			check.newanimalcollider = new[] { collider };
		});
		Host.LoadScene("Setting", false);
		Host.Step();
		// The animals and their collider must share a fate: both kept or both gone. The cast to
		// bool uses Unity's destroyed-object check.
		Assert.Equal((bool)animals, (bool)collider);
		return animals;
	}

	[Fact]
	public void BuyingOnTheUnpaidStoreLeavesTheGameUnpaidAndTheButtonsUsable()
	{
		Open("en", "$1.99");
		Assert.True(ButtonsShown());
		// Buying from an unpaid store logs an unpaid result. The buy collider is off and the wall
		// is on until the next frame, when both are restored.
		Game.Touch(s_buy);
		Assert.True(Game.Saw("billing purchase new_animals: unpaid"));
		Assert.False(s_buy.collider.enabled);
		Assert.True(Wall().enabled);
		Host.Step();
		Assert.True(s_buy.collider.enabled);
		Assert.False(Wall().enabled);
		// Reload locks its own collider for one frame in the same way.
		Game.Touch(s_reload);
		Assert.False(s_reload.collider.enabled);
		Host.Step();
		Assert.True(s_reload.collider.enabled);
		Assert.False(IAPPurchase.IsPurchased());
		Assert.True(ButtonsShown());
		Assert.Equal(0, GameObject.Find("purchased").transform.childCount);
		Assert.False(NewAnimalsKept());
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void WhenTheStoreSaysPaidThePurchaseFollows()
	{
		// Both ways of getting the product are checked: paying, then buying, or owning, then
		// reloading.
		foreach (bool restore in new[] { false, true })
		{
			Open("de", "1,99 €");
			if (restore) BillingService.Own(OpenIABPlugin.s_productId); else BillingService.Pay(OpenIABPlugin.s_productId);
			Game.Touch(restore ? s_reload : s_buy);
			Host.Step();
			Assert.True(IAPPurchase.IsPurchased());
			Assert.True(Game.Saw("PlayerPrefs Purchased = yes"));
			// The purchased badge prefab is chosen from the saved word language "de".
			Assert.Equal("DE_purchased(Clone)", GameObject.Find("purchased").transform.GetChild(0).name);
			Assert.True(s_iap.purchasedButton.renderer.enabled);
			Host.Run(2f);
			Assert.True(ButtonsHidden());
			Assert.True(NewAnimalsKept());
			// Loading the scene again keeps one badge, not a second one, and keeps the buttons
			// hidden.
			Host.LoadScene("Purchase", false);
			Host.Run(1f);
			Assert.Equal(1, GameObject.Find("purchased").transform.childCount);
			Assert.True(ButtonsHidden());
			Assert.Empty(Host.Errors);
		}
	}

	[Fact]
	public void ThePriceTextComesFromTheStoreAndNoInternetHidesTheButtons()
	{
		Open("de", "1,99 €");
		// The German price text is "für " plus the store's price string.
		Assert.Equal("für 1,99 €", s_iap.tm.text);
		Assert.True(ButtonsShown());

		Open("en", null);
		// With no store price the text is just "for " and the buttons stay hidden.
		Assert.Equal("for ", s_iap.tm.text);
		Assert.True(ButtonsHidden());

		Open("en", "$1.99", false);
		Host.Run(1f);
		Assert.True(ButtonsHidden());
		// When offline, the buttons are hidden and the test expects a recorded call to show a
		// popup about the missing connection.
		Assert.True(Game.Saw("android com.rr.plugins.MainActivity.showPopMessage(com.unity3d.player.UnityPlayer.currentActivity, The device is not connected to the internet. Please check your internet settings., OK)"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheBackArrowAndTheBackKeyReturnToTheMenuAfterTheFade()
	{
		foreach (bool key in new[] { false, true })
		{
			Open("en", "$1.99");
			if (key) { Input.FeedKey(KeyCode.Escape); Host.Step(); } else Game.Touch(s_arrow);
			// Whether the arrow or Escape starts it, the exit keeps Purchase for 2 s and has Menu
			// loaded by 2.2 s.
			Host.Run(2f);
			Assert.Equal("Purchase", Application.loadedLevelName);
			Host.Run(0.2f);
			Assert.Equal("Menu", Application.loadedLevelName);
			Assert.Empty(Host.Errors);
		}
	}

	[Fact]
	public void TheNewAnimalsPopUpCountsUnpaidStarts()
	{
		Game.Reset();
		GameObject bg = null;
		// Kept as a delegate so the Intro builder can be registered again after Open's Game.Reset.
		System.Action register = () => Host.RegisterScene("Intro", () => { bg = Game.Box("PopUpBG", Vector3.zero); bg.AddComponent<PopUpBG>(); });
		register();
		string seen = "", shown = "";
		for (int start = 1; start <= 25; start++)
		{
			PlayerPrefs.Reload();
			Host.LoadScene("Intro", false);
			Host.Step();
			// Each start adds one mark. "x" means PopUpBG is gone, "P" means the pop-up is shown
			// (collider on) and "." means it is present but idle.
			seen += !bg ? "x" : bg.collider.enabled ? "P" : ".";
			if (bg && bg.collider.enabled) shown = bg.transform.GetChild(0).name + "," + bg.transform.GetChild(1).name;
		}
		// Traced: the pop-up shows on the 5th and 24th unpaid starts, PopUpBG is gone on starts 16
		// to 23 and 25, and the other starts are idle.
		Assert.Equal("....P..........xxxxxxxxPx", seen);
		Assert.Equal("EN_NewAnimalsPopUp(Clone),PopUpBG(Clone)", shown);

		Open("en", "$1.99");
		BillingService.Pay(OpenIABPlugin.s_productId);
		Game.Touch(s_buy);
		Host.Step();
		// Records are cleared so the check below covers only the five starts after the purchase.
		Host.Records.Clear();
		register();
		for (int start = 1; start <= 5; start++) { Host.LoadScene("Intro", false); Host.Step(); }
		Assert.True(bg && !bg.collider.enabled && bg.transform.childCount == 0);
		// Once paid, the pop-up stays empty and no "PlayerPrefs loadtime" record appears.
		Assert.DoesNotContain(Host.Records, r => r.StartsWith("PlayerPrefs loadtime"));
		Assert.Empty(Host.Errors);
	}
}
