/*
 * Starts the game from saved PlayerPrefs and checks the title and start menus. The saved score
 * shows as digits, energy is regained for the time away, capped at 100 and skipped when unlimited.
 * The back key steps back one menu at a time, pauses play, asks to quit only from the title and
 * does not quit over an open shop. GameRun.Escape waits before and after each key press.
 */
using UnityEngine;
using Xunit;
using static GameRun;

public class StartAndMenuTests
{
	[Fact]
	public void StartShowsTheTitleWithSavedScoreAndEnergyRegainedForTheTimeAway()
	{
		using GameRun run = new GameRun("score", 120, "gold", 7, "energy", 40, "energy_time", (Now - 600).ToString());
		Assert.Equal("blue_big_1", run.Sprite("title_score_1"));
		Assert.Equal("blue_big_2", run.Sprite("title_score_2"));
		Assert.Equal("blue_big_0", run.Sprite("title_score_3"));
		// Score 120 fills three digit slots and hides the fourth.
		Assert.False(run.Shown("title_score_4"));
		Assert.Equal(46, run.Core.user_energy);
		// Energy_time ten minutes back raises 40 to 46, and the new value is saved at start.
		Assert.Contains("energy\ti\t46", run.Prefs);
		Assert.Equal(7, run.Core.user_gold);

		run.Click("Play");
		run.Wait(1);
		Assert.Equal(GameCore.MenuStatusType.START, run.Core.current_menu_status);
		Assert.True(run.Shown("Puzzle"));
		Assert.False(run.Shown("Play"));
		// The bar's first digit is 4 from 46.
		Assert.Equal("green_small_4", run.Sprite("energy_1"));
	}

	[Fact]
	public void EnergyRegainStopsAtAHundredAndUnlimitedEnergyRegainsNothing()
	{
		// 95 with an hour away would pass 100, so it stops at 100.
		using (GameRun run = new GameRun("energy", 95, "energy_time", (Now - 3600).ToString()))
			Assert.Equal(100, run.Core.user_energy);

		using (GameRun run = new GameRun("energy", 10, "energy_time", (Now - 3600).ToString(), "unlim_energy", 1))
		{
			Assert.Equal(10, run.Core.user_energy);
			run.Click("Play");
			run.Wait(1);
			// Unlimited energy shows its own icon and a full background instead of regaining the
			// saved 10.
			Assert.True(run.Shown("energy_unlimited"));
			Assert.Equal("energy_bg_full", run.Sprite("energy_bg"));
		}
	}

	[Fact]
	public void BackKeyStepsBackThroughTheMenusAndPausesThePlay()
	{
		using GameRun run = new GameRun();
		run.Click("Play");
		run.Wait(1);
		run.Escape();
		// From the start menu the back key returns to the title.
		Assert.Equal(GameCore.MenuStatusType.TITLE, run.Core.current_menu_status);
		Assert.True(run.Shown("Play"));

		run.OpenLevelSelect();
		Assert.Equal(GameCore.MenuStatusType.SELECT_LEVEL, run.Core.current_menu_status);
		run.Escape();
		Assert.Equal(GameCore.MenuStatusType.START, run.Core.current_menu_status);
		Assert.False(run.Shown("levels1_btn_1"));

		run.Click("Puzzle");
		run.Wait(1);
		run.Click("levels1_btn_1");
		run.Wait(2);
		Assert.Equal(GameCore.MenuStatusType.PLAY, run.Core.current_menu_status);
		run.Escape();
		// During play the back key opens the pause window instead of leaving the level.
		Assert.True(run.WindowOpen(GUI_Manager.WindowType.Pause));

		run.Click("PauseMenu");
		run.Wait(2);
		Assert.Equal(GameCore.MenuStatusType.START, run.Core.current_menu_status);
		run.Escape();
		Assert.Equal(GameCore.MenuStatusType.TITLE, run.Core.current_menu_status);
		// The first back key at the start menu only reaches the title; the quit request comes from
		// the title itself.
		Assert.False(Engine.quitRequested);
		run.Escape();
		Assert.True(Engine.quitRequested);
	}

	[Fact]
	public void BackKeyDoesNotQuitOverAnOpenShop()
	{
		using GameRun run = new GameRun();
		run.Click("Shop");
		run.Wait(1);
		run.Escape();
		// The shop stays open and no quit is asked while it covers the title.
		Assert.True(run.WindowOpen(GUI_Manager.WindowType.Shop));
		Assert.False(Engine.quitRequested);
	}
}
