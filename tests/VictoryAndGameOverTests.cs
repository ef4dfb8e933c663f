/*
 * Wins level 1 and loses arcade games to check the reward, victory and game-over windows. A first
 * win gives a gold and is saved, then the victory window offers the next level, a retry or the
 * menu. In game over, extra touches cost gold or open the coin shop, and retry or menu take energy
 * or open the energy shop. The helpers WinLevelOne and ArcadeGameOver bring a run to these
 * windows.
 */
using Xunit;
using static GameRun;

public class VictoryAndGameOverTests
{
	static void WinLevelOne(GameRun run)
	{
		// The chain from (0, 0) leaves only the red zombie at (2, 0), and the second tap sets it
		// off to clear the board.
		run.Tap(0, 0);
		run.Wait(3);
		run.Tap(2, 0);
		run.Wait(3);
	}

	[Fact]
	public void FirstWinRewardsAGoldThenOffersTheNextLevelAndIsSaved()
	{
		using GameRun run = new GameRun();
		run.OpenLevel(1);
		WinLevelOne(run);
		// A first win opens the reward window before the victory window.
		Assert.True(run.WindowOpen(GUI_Manager.WindowType.Reward));
		Assert.True(run.Shown("reward_count"));
		Assert.Equal(1, run.Core.user_gold);
		Assert.Equal("silver_big_1", run.Sprite("money_1"));
		Assert.Contains("LevelsComplete\ts\t1,", run.Prefs);
		Assert.Contains("gold\ti\t1", run.Prefs);

		// After four seconds the reward gives way to the victory window.
		run.Wait(4);
		Assert.False(run.WindowOpen(GUI_Manager.WindowType.Reward));
		Assert.True(run.WindowOpen(GUI_Manager.WindowType.Victory));
		// The next level is priced at 5 energy.
		Assert.Contains("victory_next_price: \"5\" (40.3, 0)", run.Screen);
		Assert.True(run.Shown("victory_next_energy"));
		run.Click("VictoryNext");
		run.Wait(2);
		Assert.Equal(2, run.Board.current_level.id_level);
		// Level 2 starts with four zombies.
		Assert.Equal(4, run.Zombies().Count);
	}

	[Fact]
	public void ReplayedWinGivesNoRewardAndVictoryRetryAndMenuDoWhatTheySay()
	{
		using GameRun run = new GameRun("LevelsComplete", Completed(1), "gold", 3);
		run.OpenLevel(1);
		WinLevelOne(run);
		Assert.False(run.WindowOpen(GUI_Manager.WindowType.Reward));
		Assert.True(run.WindowOpen(GUI_Manager.WindowType.Victory));
		// Level 1 was already in LevelsComplete, so the saved 3 gold stays.
		Assert.Equal(3, run.Core.user_gold);

		run.Click("VictoryRetry");
		run.Wait(2);
		Assert.Equal(1, run.Board.current_level.id_level);
		Assert.Equal(3, run.Zombies().Count);
		WinLevelOne(run);
		run.Click("VictoryMenu");
		run.Wait(2);
		Assert.Equal(GameCore.MenuStatusType.START, run.Core.current_menu_status);
		// Energy is still 100 after a retry and leaving from the victory window, unlike the 5
		// taken when leaving through the pause menu.
		Assert.Equal(100, run.Core.user_energy);
	}

	static void ArcadeGameOver(GameRun run)
	{
		run.OpenArcade();
		// With touches forced to 0 in arcade, the game-over window opens within the wait.
		run.Board.SetUserClickOnLevel(0);
		run.Wait(1.5f);
		Assert.True(run.WindowOpen(GUI_Manager.WindowType.GameOver));
	}

	[Fact]
	public void GameOverExtraTouchesCostGoldOrOpenTheCoinShopWhenGoldIsShort()
	{
		using (GameRun run = new GameRun("gold", 5))
		{
			ArcadeGameOver(run);
			run.Click("GameOverAddTouches");
			run.Wait(1);
			Assert.Equal(7, run.Touches);
			// With 5 gold, extra touches cost 3 gold and raise touches from 0 to 7.
			Assert.Equal(2, run.Core.user_gold);
			Assert.False(run.WindowOpen(GUI_Manager.WindowType.GameOver));
		}
		using (GameRun run = new GameRun("gold", 2))
		{
			ArcadeGameOver(run);
			run.Click("GameOverAddTouches");
			run.Wait(1);
			Assert.True(run.WindowOpen(GUI_Manager.WindowType.Shop));
			Assert.True(run.Shown("shop_panel_coin"));
			// With 2 gold the coin shop opens and touches stay at 0.
			Assert.Equal(0, run.Touches);
			run.Click("ShopClose");
			run.Wait(1);
			// Closing the shop returns to the still-open game-over window.
			Assert.True(run.WindowOpen(GUI_Manager.WindowType.GameOver));
		}
	}

	[Fact]
	public void GameOverRetryAndMenuCostEnergyAndRetryWithTooLittleOpensTheEnergyShop()
	{
		using (GameRun run = new GameRun())
		{
			ArcadeGameOver(run);
			run.Click("GameOverRetry");
			run.Wait(2);
			Assert.Equal(90, run.Core.user_energy);
			// Retry takes 10 energy, 100 down to 90, and restarts with 5 touches.
			Assert.Equal(5, run.Touches);
			Assert.Equal(GameCore.MenuStatusType.PLAY, run.Core.current_menu_status);
		}
		using (GameRun run = new GameRun())
		{
			ArcadeGameOver(run);
			run.Click("GameOverMenu");
			run.Wait(2);
			// Leaving for the menu from game over also takes 10.
			Assert.Equal(90, run.Core.user_energy);
			Assert.Equal(GameCore.MenuStatusType.START, run.Core.current_menu_status);
		}
		using (GameRun run = new GameRun("energy", 12, "energy_time", Now.ToString()))
		{
			ArcadeGameOver(run);
			run.Click("GameOverRetry");
			run.Wait(1);
			// Starting from 12 energy, retry leaves 2 and opens the shop on its energy panel.
			Assert.Equal(2, run.Core.user_energy);
			Assert.True(run.WindowOpen(GUI_Manager.WindowType.Shop));
			Assert.True(run.Shown("shop_panel_energy"));
		}
	}
}
