/*
 * Checks the shop in two ways. The first test drives a whole host through one command script and
 * reads the captured log, seeding and re-reading SecurePrefs inside host.Save callbacks. The other
 * tests build a bare scene with Game and then call ShopBuyButton or the store directly. Game must
 * run first in each of these tests, because it resets the engine and installs the holder, popups,
 * shop pages and store that Click and Popup use. Results are checked both on the in-memory holder
 * and in SecurePrefs.
 */
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>Job 9 (the shop) and its rules: ShopBuyButton's groups, StoreManager's products.</summary>
public class ShopTests
{
	[Fact]
	public void ShopSellsForVipCardsPlaysVideosOpensOffersAndHidesBanners()
	{
		using (Host host = new Host())
		{
			host.Save(() => { SecurePrefs.SetInt("premiumPoints", 3); SecurePrefs.SetInt("waterBottles", 0); });
			string log = host.Run("wait 12;click ToShop;texts;click Buy;click ShopWaterTab;click Buy;texts;click PopupBtn1;" +
				"click ShopBallsTab;click Buy;texts;click PopupBtn1;click ShopWaterTab;click Buy;texts;click PopupBtn2;texts;" +
				"click ShopFreeTab;click ShopFreeNext;click AdColonyBuy;click PopupBtn1;wait 3;texts;click PopupBtn1;" +
				"click ShopFreePrev;click TapjoyBuy;click Home;quit");
			// The script has six "texts" dumps, so the split gives seven parts. t[i] holds the
			// i-th dump and the commands and log lines that follow it up to the next dump. That is
			// why the AdColony start, triggered after the fifth dump, is looked for in t[5].
			string[] t = log.Split("> texts");
			// The search starts at the click on ToShop, so the hidden banners are the ones hidden
			// on entering the shop.
			Assert.Contains("[AdManager] Banners hidden", t[0].Substring(t[0].IndexOf("> click ToShop")));
			Assert.Contains("[StoreManager] Purchase cancelled: 12", t[1]);
			Assert.Contains("PopupText: 5 water bottles\\nwere added to your account.", t[2]);
			Assert.Contains("PopupText: 5 bonus balls\\nwere added to your account.", t[3]);
			Assert.Contains("PopupText: You don't have enough vip cards.", t[4]);
			Assert.Contains("ShopItemName: 600 VIP cards", t[5]);
			Assert.Contains("[AdColony] Video started", t[5]);
			Assert.Contains("PopupText: You've earned\\n5 water bottles", t[6]);
			Assert.DoesNotContain("AdColonyItemQuantity", t[6]); // the free items show no price or quantity
			// Water reads the first WaterCount in each part, which is the dump itself. The count
			// before the purchase plus 5 must equal the count after it.
			Assert.Equal(Water(t[1]) + 5, Water(t[2]));
			Assert.Equal(Water(t[5]) + 5, Water(t[6]));
			Assert.Contains("[TapjoyPlugin] Offer wall shown", t[6]);
			// The search starts at the click on Home, so only a banner shown on leaving the shop
			// counts.
			Assert.Contains("[AdManager] Banner shown", t[6].Substring(t[6].IndexOf("> click Home")));
			Assert.DoesNotContain("EXCEPTION", log);

			host.Save(() =>
			{
				// The 3 cards seeded before the run are spent by the water and ball purchases,
				// which is why the last water purchase was refused.
				Assert.Equal(0, SecurePrefs.GetInt("premiumPoints", -1));
				Assert.Equal(Water(t[6]), SecurePrefs.GetInt("waterBottles", -1));
				Assert.Equal(5, GlobalHelper.StringToPlayer(null, SecurePrefs.GetString("PlayerData")).GetBallAmount(BallType.Bonus));
			});
		}
	}

	static int Water(string texts)
	{
		// If a part has no WaterCount line, the group value is empty and int.Parse throws, which
		// fails the test.
		return int.Parse(Regex.Match(texts, @"WaterCount: (\d+)").Groups[1].Value);
	}

	// The player's holder with its save path, the popups, the shop pages and the store: nothing else of the game.
	static PlayerDataHolder Game(int vip)
	{
		Engine.Reset();
		MenuScene.Register();
		Build.Camera("PopupCamera", "PopupCamera", Build.PopupRegion);
		MenuScene.BuildPopups(new GameObject("PopupHelper").AddComponent<PopupHelper>());
		GameObject off = new GameObject("MainLoader");
		off.SetActive(false);
		MainLoader ml = off.AddComponent<MainLoader>();
		ml.playerPrefsController = off.AddComponent<PlayerPrefsController>();
		PlayerDataHolder h = ml.playerDataHolder = new GameObject("Player").AddComponent<PlayerDataHolder>();
		// The private static _instance is set by reflection, because the loader's object is never
		// activated.
		typeof(MainLoader).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, ml);
		h.Init(ml);
		h.player = new Player();
		h.premiumPoints = vip;
		h.waterBottles = 0;
		GameObject shop = new GameObject("Shop");
		shop.SetActive(false);
		ShopUIController.instance = shop.AddComponent<ShopUIController>();
		ShopUIController.instance.shopPages = new[] { new GameObject("Free"), new GameObject("Vip"), new GameObject("Water"), new GameObject("Balls") };
		StoreManager.Init();
		// One engine step lets the new components start before any click.
		Engine.Step();
		return h;
	}

	/// <summary>
	/// Makes a fresh buy button with the given ShopItem, with store going to shopIdString, and
	/// presses it directly. The following step lets the popup and the saves take effect.
	/// </summary>
	static void Click(int group, int price = 0, int quantity = 0, int typeID = 0, string store = null)
	{
		ShopBuyButton b = new GameObject("Buy").AddComponent<ShopBuyButton>();
		b.thisItem = new ShopItem { group = group, price = price, quantity = quantity, typeID = typeID, shopIdString = store };
		b.OnClick();
		Engine.Step();
	}

	static string Popup()
	{
		PopupController p = Object.FindObjectOfType<PopupController>();
		// Returns null when no popup exists. UnpaidPurchaseChangesNothing relies on this.
		return p != null ? p.popupText.text : null;
	}

	[Fact]
	public void OfferWallPointsArePaidAsWaterOnce()
	{
		Host.Boot();
		int water = PlayerDataHolder.instance.waterBottles;
		// The points are set between boots, so only the second boot pays them, into both the
		// holder and SecurePrefs.
		TapjoyPlugin.tapPoints = 7;
		Host.Boot();
		Assert.Equal((water + 7, water + 7), (PlayerDataHolder.instance.waterBottles, SecurePrefs.GetInt("waterBottles")));
		Host.Boot();
		// A third boot with no new points shows the first boot's count, so the 7 points are not
		// paid again.
		Assert.Equal(water, PlayerDataHolder.instance.waterBottles);
	}

	[Fact]
	public void VipPackItemBuysItsStoreProduct()
	{
		PlayerDataHolder p = Game(1);
		Unibiller.payPurchases = true;
		// The flag is cleared in finally, so the other tests still see unpaid purchases even if
		// the click throws.
		try { Click(1, store: "14"); } finally { Unibiller.payPurchases = false; }
		// The starting 1 card plus 25 for product "14" gives 26.
		Assert.Equal(26, p.premiumPoints);
		Assert.Equal("Thanks, 25 VIP cards\nwere added to your account.", Popup());
	}

	[Fact]
	public void BallItemTradesVipCardsForBallsInTheSavedStock()
	{
		PlayerDataHolder p = Game(5);
		Click(3, price: 2, quantity: 5, typeID: (int)BallType.Fat, store: "balls_fat");
		// 5 cards minus the price of 2 leaves 3, both in memory and in the saved value.
		Assert.Equal((3, 3), (p.premiumPoints, SecurePrefs.GetInt("premiumPoints")));
		Assert.Equal(5, GlobalHelper.StringToPlayer(null, SecurePrefs.GetString("PlayerData")).GetBallAmount(BallType.Fat));
		Assert.Equal("5 fat balls\nwere added to your account.", Popup());
	}

	[Fact]
	public void StoreProductsGrantTheirVipCards()
	{
		PlayerDataHolder p = Game(0);
		// Each product id is paired with the cards it must add. Every completed purchase also
		// saves the new total, and the counter ends at 5 after the five purchases.
		foreach ((string id, int cards) in new[] { ("12", 3), ("13", 12), ("14", 25), ("15", 50), ("16", 600) })
		{
			int before = p.premiumPoints;
			Unibiller.CompletePurchase(id);
			Assert.Equal(before + cards, p.premiumPoints);
			Assert.Equal(p.premiumPoints, SecurePrefs.GetInt("premiumPoints"));
		}
		Assert.Equal(5, SecurePrefs.GetInt("shop.purchase_counter"));
	}

	[Fact]
	public void UnlistedProductIsCountedButPaysNothing()
	{
		PlayerDataHolder p = Game(4);
		// An id missing from the table still counts as a purchase and sets ads_enabled to 1, but
		// adds 0 cards.
		Unibiller.CompletePurchase("99");
		Assert.Equal(4, p.premiumPoints);
		Assert.Equal(1, SecurePrefs.GetInt("shop.purchase_counter"));
		Assert.Equal(1, SecurePrefs.GetInt("ads_enabled"));
		Assert.Equal("Thanks, 0 VIP cards\nwere added to your account.", Popup());
	}

	[Fact]
	public void UnpaidPurchaseChangesNothing()
	{
		PlayerDataHolder p = Game(4);
		// payPurchases is left off here, so the purchase never completes: there is no counter, no
		// ads flag and no popup.
		StoreManager.Purchase("13");
		Engine.Step();
		Assert.Equal(4, p.premiumPoints);
		Assert.Equal(0, SecurePrefs.GetInt("shop.purchase_counter"));
		Assert.Equal(0, SecurePrefs.GetInt("ads_enabled"));
		Assert.Null(Popup());
	}
}
