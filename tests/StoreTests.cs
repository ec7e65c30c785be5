/*
 * Exercises the in-game store through the Play base class, which drives the game with text
 * commands and reads back labels, buttons and output. Each test seeds coins or flags in
 * PlayerPrefs before opening a screen. It then checks the stored counts and on-screen text after
 * each click. Billing.paid decides whether a purchase is answered as paid or not paid.
 */
using UnityEngine;
using Xunit;

public class StoreTests : Play {

	/// <summary>
	/// Seeds the coin balance before clicking into the store, so each test starts from a known
	/// amount.
	/// </summary>
	static void OpenStore (int coins) {
		PlayerPrefs.SetInt("total_coins", coins);
		Run("click store_btn");
	}

	[Fact]
	public void StoreSellsItemsOnlyForEnoughCoins () {
		// With 150 coins the air strike costs 100, leaving 50, so the second click is refused and
		// both values stay the same.
		OpenStore(150);
		Run("click air_strike_btn");
		Assert.Equal(1, PlayerPrefs.GetInt("air_strike_count"));
		Assert.Equal(50, PlayerPrefs.GetInt("total_coins"));
		Assert.Contains("50", Labels());

		Run("click air_strike_btn");
		Assert.Equal(1, PlayerPrefs.GetInt("air_strike_count"));
		Assert.Equal(50, PlayerPrefs.GetInt("total_coins"));
		Assert.Contains("Not enough coins", Labels());

		// The medic pack takes the last 50, leaving 0, so the missile click buys nothing.
		Run("click medic_pack_btn");
		Assert.Equal(1, PlayerPrefs.GetInt("medic_pack_count"));
		Assert.Equal(0, PlayerPrefs.GetInt("total_coins"));
		Assert.DoesNotContain("Not enough coins", Labels());
		Run("click missile_btn");
		Assert.Equal(0, PlayerPrefs.GetInt("saved_missiles"));

		Run("click back_btn");
		Assert.Contains("play_btn", Buttons());
		Assert.DoesNotContain("missile_btn", Buttons());
	}

	[Fact]
	public void CoinPacksAndAdRemovalAnswerUnpaid () {
		OpenStore(10);
		Assert.Contains("Billing: coins1 not paid", Output("click deals_btn 1"));
		Assert.Contains("Billing: remove_ads not paid", Output("click remove_ads_btn"));
		// Success callbacks sent after an unpaid purchase must grant no coins and keep ads on.
		Run("send purchase_succeeded coins1PurchaseSuccessCb", "send purchase_succeeded ads_purchased_CB");
		Assert.Equal(10, PlayerPrefs.GetInt("total_coins"));
		Assert.Equal(0, PlayerPrefs.GetInt("ads_bought"));
		Assert.True(purchase_succeeded.should_show_ads);
	}

	[Fact]
	public void PaidPackAddsItsCoinsAndRefreshesTheStore () {
		OpenStore(10);
		Billing.paid = true;
		Run("click deals_btn 2");
		// deals_btn 2 maps to deals_prices[1], so the button numbers start at one.
		Assert.Equal(10 + store.deals_prices[1], PlayerPrefs.GetInt("total_coins"));
		Assert.Contains((10 + store.deals_prices[1]).ToString(), Labels());

		Run("click remove_ads_btn");
		Assert.Equal(1, PlayerPrefs.GetInt("ads_bought"));
		Assert.False(purchase_succeeded.should_show_ads);
		Assert.DoesNotContain("Ads:", Output("send Canvas mmButtons setting"));
	}

	[Fact]
	public void BoughtAdRemovalMovesTheHomeButtonsDownInTheNextSession () {
		PlayerPrefs.SetInt("ads_bought", 1);
		MainMenu();
		Assert.False(purchase_succeeded.should_show_ads);
		main_menu menu = Get<main_menu>("Main Camera");
		// Once ads are bought, the play button sits at the bottom edge, at 800 minus its height.
		Assert.Equal(800 - menu.play_btnR.height, menu.play_btnR.y);
	}

	[Fact]
	public void PaidPackDuringPlayRefreshesTheGameStore () {
		StartLevel();
		Billing.paid = true;
		Billing.Purchase("coins4");
		Assert.Equal(store.deals_prices[3], PlayerPrefs.GetInt("total_coins"));
		// Selecting the store and running one frame makes it draw the new balance.
		Get<store>("ingamegui").is_store_selected = true;
		Run("frames 1");
		Assert.Contains(store.deals_prices[3].ToString(), Labels());
	}
}
