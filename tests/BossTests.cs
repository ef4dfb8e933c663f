/*
 * Plays boss levels and watches the boss ElementInfo that GeneratorLevel.current_Boss exposes. It
 * covers the pumpkin boss's hit points, its move to a second sub-zone and its gold reward. The
 * helper Watch samples one boss property every tenth of a second and shows each boss action
 * switching its state on a timer. One test stops the action coroutines and checks that no further
 * switch comes, and another waits for the lumberjack's axe.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameRun;

public class BossTests
{
	[Fact]
	public void BossSpeaksTakesHitsMovesOverToItsNextZoneAndItsDeathRewardsFiveGold()
	{
		using GameRun run = new GameRun("LevelsComplete", Completed(9));
		run.OpenLevel(10);
		ElementInfo boss = run.Board.current_Boss;
		Assert.Equal("boss_pumpkin(Clone)", boss.name);
		// The boss's countForExplosion serves as its hit points, and boss_hp_1 shows 5 while they
		// are 45.
		Assert.Equal(45, boss.nodeClass.countForExplosion);
		Assert.Equal("orange_small_5", run.Sprite("boss_hp_1"));
		Assert.Contains("My pumpkins!", run.Screen.Single(s => s.StartsWith("boss_message_bottom_text")));

		run.Tap(2, 5);
		run.Wait(4);
		Assert.True(boss.nodeClass.countForExplosion <= 40);
		Assert.Equal("orange_small_0", run.Sprite("boss_hp_1"));

		run.Wait(4);
		// Sub-zone 2 brings a new boss object at cell (2, 0) while the first is destroyed, which
		// Unity's == null reports.
		Assert.Equal(2, run.Board.current_sub_id);
		Assert.Equal((2, 0), (run.Board.current_Boss.nodeClass.xPos, run.Board.current_Boss.nodeClass.yPos));
		Assert.True(boss == null);

		run.Wait(6);
		Assert.True(run.WindowOpen(GUI_Manager.WindowType.Reward));
		// Gold starts at 0 on these prefs, so 5 is exactly the boss reward.
		Assert.Equal(5, run.Core.user_gold);
		Assert.Contains("LevelsComplete\ts\t1,2,3,4,5,6,7,8,9,10,", run.Prefs);

		run.Wait(4);
		run.Click("VictoryMenu");
		run.Wait(2);
		run.Click("Puzzle");
		run.Wait(1);
		// Level 11 is levels2_btn_1 by OpenLevel's arithmetic: (10 / 10 % 2 + 1) = 2 and (10 % 10
		// + 1) = 1.
		Assert.Equal("block_open", run.Sprite("levels2_btn_1"));
	}

	// What the boss of LEVEL is, sampled every tenth of a second for SECONDS.
	static List<T> Watch<T>(int level, float seconds, System.Func<ElementInfo, T> what)
	{
		using GameRun run = new GameRun("LevelsComplete", Completed(level - 1));
		run.OpenLevel(level);
		// Sampling takes seconds * 10 readings, each before its 0.1-second wait, so 5 seconds
		// gives 50 samples and the first is taken at level start.
		List<T> seen = new List<T>();
		for (int i = 0; i < seconds * 10; i++)
		{
			seen.Add(what(run.Board.current_Boss));
			run.Wait(0.1f);
		}
		return seen;
	}

	[Fact]
	public void BossActionsSwitchItsStateOnTheirTimers()
	{
		Assert.Contains(ElementInfo.TypeProperies.SKIP, Watch(30, 5, b => b.nodeProperties));    // ghost hides
		Assert.Contains(ElementInfo.TypeProperies.SKIP, Watch(40, 5, b => b.nodeProperties));    // bat
		List<ElementInfo.TypeProperies> rip = Watch(50, 7, b => b.nodeProperties);
		Assert.Contains(ElementInfo.TypeProperies.ABSORB, rip);
		Assert.Equal(ElementInfo.TypeProperies.EXPLOSION, rip.Last());
		Assert.Contains(ElementInfo.TypeProperies.REFLECT, Watch(100, 5, b => b.nodeProperties));
		List<int> port = Watch(70, 10, b => b.nodeClass.xPos);
		// Index of the first sample at column 4; being above 0 means the boss started elsewhere,
		// and a later 2 means it came back.
		int away = port.IndexOf(4);
		Assert.True(away > 0 && port.Skip(away).Contains(2));
	}

	[Fact]
	public void StoppedBossActionSwitchesNoMore()
	{
		using GameRun run = new GameRun("LevelsComplete", Completed(49));
		run.OpenLevel(50);
		ElementInfo boss = run.Board.current_Boss;
		// Each loop is capped at 100 waits of 0.1 second, ten seconds, so a boss that never
		// switches fails the asserts instead of hanging the test.
		for (int i = 0; i < 100 && boss.nodeProperties != ElementInfo.TypeProperies.ABSORB; i++) run.Wait(0.1f);
		for (int i = 0; i < 100 && boss.nodeProperties == ElementInfo.TypeProperies.ABSORB; i++) run.Wait(0.1f);
		// Iterators are stopped just after an ABSORB phase ends, so any later switch would have to
		// come from a running timer.
		boss.GetComponent<ActionOnBoss>().StopIterators();
		run.Wait(5);
		Assert.Equal(ElementInfo.TypeProperies.EXPLOSION, boss.nodeProperties);
		Assert.Equal(1f, boss.GetComponent<ActionOnBoss>().renderer_boss_skin.color.a);
	}

	[Fact]
	public void HitLumberjackThrowsItsAxeAtAZombie()
	{
		using GameRun run = new GameRun("LevelsComplete", Completed(79));
		run.OpenLevel(80);
		int zombies = run.Board.stat_zombie_in_zone;
		run.Tap(2, 5);
		bool thrown = false;
		// Polls for up to 30 * 0.1 = 3 seconds for an active axe clone.
		for (int i = 0; i < 30 && !thrown; i++)
		{
			run.Wait(0.1f);
			thrown = Engine.Objects.Any(g => g.name == "axe(Clone)" && g.activeSelf);
		}
		Assert.True(thrown);
	}
}
