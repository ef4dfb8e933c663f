/*
 * Pauses level 1 and checks the pause window: taps on the board spend no touches while it is open.
 * Continue resumes play, the shop returns to the pause, and leaving for the menu takes 5 energy,
 * saved at once, unless energy is unlimited.
 */
using Xunit;

public class PauseTests
{
	[Fact]
	public void PauseContinuesOpensTheShopOrLeavesForTheMenuAtAnEnergyCost()
	{
		using GameRun run = new GameRun();
		run.OpenLevel(1);
		run.Click("PauseButton");
		run.Wait(1);
		Assert.True(run.WindowOpen(GUI_Manager.WindowType.Pause));
		Assert.Equal(GameCore.MenuStatusType.PAUSE, run.Core.current_menu_status);
		Assert.False(run.Shown("PauseButton"));
		run.Tap(0, 0);
		// The board tap was ignored: level 1 starts with 5 touches.
		Assert.Equal(5, run.Touches);

		run.Click("PauseContinue");
		run.Wait(1);
		Assert.False(run.WindowOpen(GUI_Manager.WindowType.Pause));
		Assert.Equal(GameCore.MenuStatusType.PLAY, run.Core.current_menu_status);
		Assert.True(run.Shown("PauseButton"));

		// The back key opens the pause again while playing.
		run.Escape();
		run.Click("PauseShop");
		run.Wait(1);
		Assert.True(run.WindowOpen(GUI_Manager.WindowType.Shop));
		run.Click("ShopClose");
		run.Wait(1);
		Assert.True(run.WindowOpen(GUI_Manager.WindowType.Pause));
		run.Tap(0, 0);
		Assert.Equal(5, run.Touches);

		run.Click("PauseMenu");
		run.Wait(2);
		Assert.Equal(GameCore.MenuStatusType.START, run.Core.current_menu_status);
		// Default energy 100 minus 5 for leaving the level.
		Assert.Equal(95, run.Core.user_energy);
		Assert.Contains("energy\ti\t95", run.Prefs);
	}

	[Fact]
	public void LeavingForTheMenuCostsNothingWithUnlimitedEnergy()
	{
		using GameRun run = new GameRun("unlim_energy", 1, "energy", 40);
		run.OpenLevel(1);
		run.Click("PauseButton");
		run.Wait(1);
		run.Click("PauseMenu");
		run.Wait(2);
		// Saved energy 40 stays unchanged because unlim_energy is 1.
		Assert.Equal(40, run.Core.user_energy);
	}
}
