/*
 * Drives the arcade mode end to end through GameRun. Each test opens the mode or clicks menu
 * buttons, taps board cells or calls the board directly, and advances simulated seconds with Wait.
 * It then checks the board, score, touches, energy, open windows, sprites, saved preferences and
 * printed screen.
 */
using System.Linq;
using Xunit;
using static GameRun;

public class ArcadeTests
{
	[Fact]
	public void ArcadeZonesFollowOneAnotherUntilTheTouchesRunOutAndLeavingCostsEnergy()
	{
		using GameRun run = new GameRun();
		run.OpenArcade();
		Assert.True(run.Board.isRandomLevel);
		Assert.Equal(5, run.Touches);
		Assert.Equal(3, run.Zombies().Count);
		Assert.All(run.Zombies().Values, z => Assert.Equal(ElementInfo.TypeObject.RED_ZOMBIE, z.nodeObject));
		Assert.Equal("silver_big_0", run.Sprite("score_1"));

		// Taps the first zombie left and waits 3 seconds each time, until the first zone has none;
		// the victory window is expected a second later.
		while (run.Zombies().Count > 0)
		{
			(int col, int row) = run.Zombies().Keys.First();
			run.Tap(col, row);
			run.Wait(3);
		}
		run.Wait(1);
		Assert.True(run.WindowOpen(GUI_Manager.WindowType.Victory));
		int touches = run.Touches;
		run.Click("VictoryNext");
		run.Wait(2);
		Assert.Equal(2, run.Board.current_zone_id);
		Assert.Equal("silver_big_2", run.Sprite("level_1"));
		Assert.Equal(touches, run.Touches);
		Assert.Equal(11, run.Zombies().Count);

		// Spends every remaining touch on zombies that are not red, so the zone is never cleared
		// and the game-over window follows.
		while (run.Touches > 0)
		{
			(int col, int row) = run.Zombies().First(z => z.Value.nodeObject != ElementInfo.TypeObject.RED_ZOMBIE).Key;
			run.Tap(col, row);
		}
		run.Wait(1.5f);
		Assert.True(run.WindowOpen(GUI_Manager.WindowType.GameOver));
		run.Click("GameOverMenu");
		run.Wait(2);
		Assert.Equal(GameCore.MenuStatusType.START, run.Core.current_menu_status);
		Assert.Equal(90, run.Core.user_energy);
	}

	[Fact]
	public void ChainScoresFromItsSecondExplosionAndItsThirdGivesATouch()
	{
		using GameRun run = new GameRun();
		run.OpenArcade();
		ElementInfo[] reds = run.Zombies().Values.ToArray();
		run.Board.ChangeZombie(reds[0], false);
		Assert.Equal(0, run.Core.user_score);
		// In one chain, the first explosion scores nothing and the second and third score one
		// point each. The third also adds a touch, taking 5 to 6.
		run.Board.ChangeZombie(reds[1], true);
		Assert.Equal(1, run.Core.user_score);
		Assert.Equal(5, run.Touches);
		run.Board.ChangeZombie(reds[2], true);
		Assert.Equal(2, run.Core.user_score);
		Assert.Equal(6, run.Touches);
		Assert.Equal("silver_big_2", run.Sprite("score_1"));
	}

	[Fact]
	public void NewBestScoreIsKeptAndAnnouncedBackAtTheStartMenu()
	{
		using GameRun run = new GameRun("score", 9);
		run.OpenArcade();
		run.Core.user_score = 12;
		run.Board.SetUserClickOnLevel(0);
		run.Wait(1.5f);
		// Prefs holds the saved lines in the key, tab, type, tab, value form that PlayerPrefs
		// writes, so this shows the score of 12 was stored as an int.
		Assert.Contains("score\ti\t12", run.Prefs);
		run.Click("GameOverMenu");
		run.Wait(2);
		Assert.True(run.WindowOpen(GUI_Manager.WindowType.RecordScore));
		Assert.Contains("record_count: \"12\" (40.5, 0)", run.Screen);
		Assert.Equal("blue_big_1", run.Sprite("start_score_1"));
	}

	[Fact]
	public void ArcadeWithTooLittleEnergyOpensTheEnergyShop()
	{
		using GameRun run = new GameRun("energy", 9, "energy_time", Now.ToString());
		run.Click("Play");
		run.Wait(1);
		run.Click("Arcade");
		run.Wait(1);
		Assert.True(run.WindowOpen(GUI_Manager.WindowType.Shop));
		Assert.False(run.Board.isRandomLevel);
	}
}
