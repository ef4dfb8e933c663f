/*
 * Opens the shop from the title and checks its three tabs. Coin packs go through the billing
 * manager and add gold only when the purchase is paid. Energy packs are bought with gold, and the
 * unlimited energy purchase hides its own panel. The free-energy banner opens a store page and,
 * once that app is installed, grants energy a single time.
 */
using System;
using Xunit;

public class ShopTests
{
	/// <summary>
	/// The caller owns the returned run and must dispose it, as each test does with using.
	/// </summary>
	static GameRun OpenShop(params object[] saved)
	{
		GameRun run = new GameRun(saved);
		run.Click("Shop");
		run.Wait(1);
		return run;
	}

	[Fact]
	public void CoinPacksGoThroughBillingUnpaidAndEnergyIsBoughtWithGold()
	{
		using GameRun run = OpenShop("gold", 3, "energy", 50, "energy_time", GameRun.Now.ToString());
		Assert.True(run.WindowOpen(GUI_Manager.WindowType.Shop));
		Assert.Contains("shop_coin_2_pack: \"50\" (39, 0.3)", run.Screen);
		// The second coin pack is labelled 50 coins for 4$, the 50 the paid test below adds.
		Assert.Contains("shop_coin_2_price: \"4$\" (41, 0.3)", run.Screen);
		run.Click("shop_coin_1");
		Assert.Contains("Billing: purchase pay_coins_1 not paid", run.Log);
		// An unpaid purchase leaves gold at 3.
		Assert.Equal(3, run.Core.user_gold);

		run.Click("TabEnergy");
		Assert.True(run.Shown("shop_panel_energy"));
		Assert.False(run.Shown("shop_panel_coin"));
		run.Click("shop_energy_1");
		Assert.Equal(60, run.Core.user_energy);
		// Pack 1 turns 50 energy into 60 for 2 gold, taking 3 down to 1, saved at once.
		Assert.Equal(1, run.Core.user_gold);
		Assert.Contains("gold\ti\t1", run.Prefs);
		run.Click("shop_energy_2");
		Assert.Equal(60, run.Core.user_energy);
		// Pack 2 with 1 gold left changes neither energy nor gold.
		Assert.Equal(1, run.Core.user_gold);

		run.Click("ShopClose");
		run.Wait(1);
		Assert.False(run.WindowOpen(GUI_Manager.WindowType.Shop));
	}

	[Fact]
	public void PaidCoinPackAndUnlimitedEnergyAreGrantedWhenTheStorePays()
	{
		using GameRun run = OpenShop("gold", 5);
		// From here billing reports purchases as paid.
		AndroidInAppPurchaseManager.Instance.SetPaidForTests(true);
		run.Click("shop_coin_2");
		// 5 gold plus the 50-coin pack gives 55.
		Assert.Equal(55, run.Core.user_gold);
		Assert.Contains("gold\ti\t55", run.Prefs);

		run.Click("TabEnergy");
		run.Click("BuyUnlimited");
		Assert.Equal(1, run.Core.user_unlim_energy);
		Assert.Contains("unlim_energy\ti\t1", run.Prefs);
		Assert.False(run.Shown("shop_panel_unlimited"));
	}

	[Fact]
	public void FreeEnergyBannerOfAnInstalledAppGivesAHundredEnergyOnce()
	{
		// The variable is cleared first so no value from elsewhere makes the app count as
		// installed.
		Environment.SetEnvironmentVariable("ZB_INSTALLED_APPS", null);
		try
		{
			using GameRun run = OpenShop("energy", 20, "energy_time", GameRun.Now.ToString());
			run.Click("TabFreeEnergy");
			Assert.True(run.Shown("BannerZigZag"));
			Assert.False(run.Shown("BannerZigZagGet"));
			run.Click("BannerZigZag");
			Assert.Contains("Application.OpenURL: market://details?id=com.AlriTix.ZigZagPortal", run.Log);

			Environment.SetEnvironmentVariable("ZB_INSTALLED_APPS", "com.AlriTix.ZigZagPortal");
			// Losing and regaining focus makes the shop check installed apps again, which shows
			// the Get button.
			UnityEngine.Engine.Focus(false);
			UnityEngine.Engine.Focus(true);
			Assert.True(run.Shown("BannerZigZagGet"));
			Assert.False(run.Shown("BannerFlowGet"));
			run.Click("BannerZigZagGet");
			Assert.Equal(100, run.Core.user_energy);
			// Energy goes from 20 to 100, and the app's pref set to 2 marks the gift as taken, so
			// its banner is hidden.
			Assert.Contains("com.AlriTix.ZigZagPortal\ti\t2", run.Prefs);
			Assert.False(run.Shown("BannerZigZag"));
		}
		finally
		{
			// Cleared in finally so later runs see no installed app even if an assertion fails.
			Environment.SetEnvironmentVariable("ZB_INSTALLED_APPS", null);
		}
	}
}
