/*
 * Walks the level select pages with saved progress and checks the block sprites for completed,
 * open, closed and boss levels. Closed levels refuse the click, low energy sends the player to the
 * energy shop, and the page buttons move between pages. Past level 200, the next-page button opens
 * a notice instead. Each page holds ten levels, with buttons named levels1 or levels2 by the page
 * parity that GameRun.OpenLevel computes.
 */
using Xunit;
using static GameRun;

public class LevelSelectTests
{
	[Fact]
	public void PageMarksLevelsAndRefusesClosedOnesAndSendsLowEnergyToTheShop()
	{
		using GameRun run = new GameRun("LevelsComplete", Completed(25), "energy", 3, "energy_time", Now.ToString());
		run.OpenLevelSelect();
		// With 25 completed the select opens on levels 21 to 30: button 5 is level 25, shown
		// complete with gold digits 2 and 5.
		Assert.Equal("block_complete", run.Sprite("levels1_btn_5"));
		Assert.Equal("gold_2", run.Sprite("levels1_num_5_1"));
		Assert.Equal("gold_5", run.Sprite("levels1_num_5_2"));
		Assert.Equal("block_open", run.Sprite("levels1_btn_6"));
		Assert.Equal("silver_6", run.Sprite("levels1_num_6_2"));
		// Level 27 lies two past the last completed one and stays closed.
		Assert.Equal("block_close", run.Sprite("levels1_btn_7"));
		Assert.Equal("iron_boss_close", run.Sprite("levels1_btn_10"));

		run.Click("levels1_btn_7");
		run.Wait(2);
		// Clicking a closed level keeps the select status and opens no window.
		Assert.Equal(GameCore.MenuStatusType.SELECT_LEVEL, run.Core.current_menu_status);
		Assert.Empty(GUI_Manager.GetInstance().listWondowsOpen);

		run.Click("levels1_btn_6");
		run.Wait(1);
		// Level 26 is open but 3 energy is too little to start it, so the shop opens on its energy
		// panel.
		Assert.True(run.WindowOpen(GUI_Manager.WindowType.Shop));
		Assert.True(run.Shown("shop_panel_energy"));
		run.Click("ShopClose");
		run.Wait(1);

		run.Click("NextPage");
		run.Wait(1);
		Assert.False(run.Shown("levels1_btn_1"));
		Assert.Equal("block_close", run.Sprite("levels2_btn_1"));
		run.Click("PreviousPage");
		run.Wait(1);
		Assert.Equal("block_open", run.Sprite("levels1_btn_6"));

		run.Click("levels1_btn_1");
		run.Wait(2);
		// Back on this page, button 1 is level 21, which can still be replayed.
		Assert.Equal(21, run.Board.current_level.id_level);
	}

	[Fact]
	public void BossBlocksShowClosedOpenAndBeatenBosses()
	{
		using GameRun run = new GameRun("LevelsComplete", Completed(10));
		run.OpenLevelSelect();
		// With 10 completed the select opens on levels 11 to 20, where button 10 is the closed
		// level 20 boss.
		Assert.Equal("iron_boss_close", run.Sprite("levels2_btn_10"));
		run.Click("PreviousPage");
		run.Wait(1);
		Assert.Equal("pumpkin_boss_active", run.Sprite("levels1_btn_10"));

		run.Restart();
		run.OpenLevelSelect();
		run.Click("PreviousPage");
		run.Wait(1);
		run.Click("PreviousPage");
		run.Wait(1);
		// After Restart on the same prefs, button 9 of the levels 1 to 10 page is a plain complete
		// block.
		Assert.Equal("block_complete", run.Sprite("levels1_btn_9"));
	}

	[Fact]
	public void LastPageLeadsToTheLastLevelNotice()
	{
		using GameRun run = new GameRun("LevelsComplete", Completed(199));
		run.OpenLevelSelect();
		// With 199 completed, level 200 sits on levels2_btn_10 and shows its boss sprite.
		Assert.Equal("vedma_boss_passive", run.Sprite("levels2_btn_10"));
		run.Click("NextPage");
		run.Wait(1);
		Assert.True(run.WindowOpen(GUI_Manager.WindowType.LastLevel));
		Assert.True(run.Shown("levels2_btn_10"));
		run.Wait(5);
		// The notice closes itself within five seconds while the page stays shown.
		Assert.False(run.WindowOpen(GUI_Manager.WindowType.LastLevel));
	}
}
