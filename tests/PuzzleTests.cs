/*
 * Plays levels 1 and 3 to check the core puzzle rules. A tap spends one touch and raises a zombie
 * a step. An exploding zombie sends bullets that set off its neighbours in a chain. A bullet keeps
 * its z depth as it moves, and with no touches left a tap changes nothing. Board state is read
 * through GameRun's Zombies and the GeneratorLevel counters.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PuzzleTests
{
	[Fact]
	public void TapSpendsATouchAndItsExplosionSetsOffAChain()
	{
		using GameRun run = new GameRun();
		run.OpenLevel(1);
		// Level 1 has three zombies on row 0 at columns 0, 1 and 2, the last one yellow.
		Assert.Equal(new[] { (0, 0), (1, 0), (2, 0) }, run.Zombies().Keys.OrderBy(k => k).ToArray());
		Assert.Equal(ElementInfo.TypeObject.YELLOW_ZOMBIE, run.Zombies()[(2, 0)].nodeObject);
		Assert.Equal(5, run.Touches);
		// Touches and level number show as single digit sprites.
		Assert.Equal("silver_big_5", run.Sprite("touch_1"));
		Assert.Equal("silver_big_1", run.Sprite("level_1"));
		Assert.True(SoundsController.GetInstance().audioBackCircleSource.isPlaying);

		run.Tap(0, 0);
		Assert.Equal(4, run.Touches);
		Assert.Equal("silver_big_4", run.Sprite("touch_1"));
		run.Wait(3);
		Assert.Equal(new[] { (2, 0) }, run.Zombies().Keys.ToArray());
		// The chain from (0, 0) took out (1, 0), and its bullet raised the yellow zombie at (2, 0)
		// to red instead of destroying it.
		Assert.Equal(ElementInfo.TypeObject.RED_ZOMBIE, run.Zombies()[(2, 0)].nodeObject);
		// No bullet is still flying once the chain has settled.
		Assert.Equal(0, run.Board.stat_bullet_in_zone);
		Assert.Equal(1, run.Board.stat_zombie_in_zone);
	}

	[Fact]
	public void ABulletMovesInItsPlaneWhateverItsDepth()
	{
		using GameRun run = new GameRun();
		run.OpenLevel(1);
		MoveBullet bullet = run.Board.GetInstanceBullet(new Vector3(0, 3, -1), Quaternion.identity);
		bullet.xMove = 1;
		run.Wait(0.2f);
		// The bullet stays on z = -1 and still moves along x.
		Assert.Equal(-1f, bullet.transform.position.z);
		Assert.True(bullet.transform.position.x > 0);
	}

	[Fact]
	public void TapsGrowAZombieOneHeightAtATimeAndATapWithNoTouchesLeftDoesNothing()
	{
		using GameRun run = new GameRun("LevelsComplete", GameRun.Completed(2));
		run.OpenLevel(3);
		Assert.Equal(ElementInfo.TypeObject.BLUE_ZOMBIE, run.Zombies()[(4, 3)].nodeObject);
		run.Tap(4, 3);
		// Each tap raises the zombie one step: blue, green, then yellow.
		Assert.Equal(ElementInfo.TypeObject.GREEN_ZOMBIE, run.Zombies()[(4, 3)].nodeObject);
		run.Tap(4, 3);
		Assert.Equal(ElementInfo.TypeObject.YELLOW_ZOMBIE, run.Zombies()[(4, 3)].nodeObject);

		run.Board.SetUserClickOnLevel(0);
		// Touches are forced to 0, so the next tap must leave the zombie yellow.
		run.Wait(0.6f);
		run.Tap(4, 3);
		Assert.Equal(ElementInfo.TypeObject.YELLOW_ZOMBIE, run.Zombies()[(4, 3)].nodeObject);
	}
}
