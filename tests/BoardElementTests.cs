/*
 * Plays single puzzle levels that each hold one board element and checks how bullets meet it:
 * mirrors turn them, tombstones stop them, boxes and jelly are pushed, ice cracks, and a tumbler
 * flips mirrors. Each test saves the levels before it as completed so that its level is open. It
 * then taps a cell with GameRun.Tap and reads the board's mapNodes grid and element fields after
 * the waits.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static GameRun;

public class BoardElementTests
{
	/// <summary>
	/// mapNodes is indexed column first, the same order as Tap(col, row).
	/// </summary>
	static ElementInfo At(GameRun run, int col, int row) => run.Board.mapNodes[col, row].elementInfo;

	[Fact]
	public void MirrorTurnsTheBulletOntoAZombieAroundTheCorner()
	{
		using GameRun run = new GameRun("LevelsComplete", Completed(20));
		run.OpenLevel(21);
		// The mirror cell holds 101, one of the two values the tumbler test shows a mirror
		// switching between.
		Assert.Equal(101, run.Board.mapNodes[2, 0].countForExplosion);
		// Cell (0, 0) is the bottom-left cell, world point (-3, -4.5).
		run.Tap(0, 0);
		run.Wait(2);
		Assert.Empty(run.Zombies());
		run.Wait(2);
		Assert.True(run.WindowOpen(GUI_Manager.WindowType.Reward));
	}

	[Fact]
	public void TombstoneStopsBulletsAndBulletsLeavingTheBoardAreRecycled()
	{
		using GameRun run = new GameRun("LevelsComplete", Completed(10));
		run.OpenLevel(11);
		run.Tap(0, 3);
		run.Wait(3);
		Assert.Equal(ElementInfo.TypeObject.YELLOW_ZOMBIE, run.Zombies()[(2, 3)].nodeObject);
		Assert.Equal(0, run.Board.stat_bullet_in_zone);
		// Bullets are pooled: the four clones stay in the scene but all are inactive once the shot
		// is over.
		GameObject[] bullets = Engine.Objects.Where(g => g.name == "bullet(Clone)").ToArray();
		Assert.Equal(4, bullets.Length);
		Assert.All(bullets, b => Assert.False(b.activeSelf));

		run.Tap(2, 3);
		// Two more taps and their shots still find exactly four clones, so the inactive bullets
		// are reused rather than new ones made.
		run.Tap(2, 3);
		run.Wait(3);
		Assert.Equal(4, Engine.Objects.Count(g => g.name == "bullet(Clone)"));
	}

	[Fact]
	public void BoxIsPushedIntoTheFreeSquareItIsShotTowards()
	{
		using GameRun run = new GameRun("LevelsComplete", Completed(40));
		run.OpenLevel(41);
		ElementInfo box = At(run, 1, 3);
		run.Tap(0, 3);
		run.Wait(3);
		Assert.Same(box, At(run, 2, 3));
		// The box's value moves to the new cell, and -1 marks the square it left.
		Assert.Equal(22, run.Board.mapNodes[2, 3].countForExplosion);
		Assert.Equal(-1, run.Board.mapNodes[1, 3].countForExplosion);
		// Column 2 is at world x = -3 + 1.5 * 2 = 0, so the box's transform moved along with its
		// node.
		Assert.Equal(0f, box.transform.position.x, 2);
	}

	[Fact]
	public void IceCracksOnTheFirstHitAndBreaksOnTheSecond()
	{
		using GameRun run = new GameRun("LevelsComplete", Completed(60));
		run.OpenLevel(61);
		ElementInfo ice = At(run, 1, 3);
		run.Tap(0, 3);
		run.Wait(2);
		Assert.Equal(1, ice.count_to_crash);
		Assert.Equal("ice_crash", ice.GetComponent<SpriteRenderer>().sprite.name);
		run.Tap(2, 3);
		run.Wait(2);
		// Unity's overloaded == reports a destroyed object as null; a plain reference check such
		// as Assert.Null would not.
		Assert.True(ice == null);
		Assert.Equal(-1, run.Board.mapNodes[1, 3].countForExplosion);
	}

	[Fact]
	public void JellyIsPushedAndSendsTheBulletBack()
	{
		using GameRun run = new GameRun("LevelsComplete", Completed(80));
		run.OpenLevel(81);
		ElementInfo jelly = At(run, 1, 3);
		run.Tap(0, 3);
		run.Wait(0.8f);
		// Row 3 lies at world y = -4.5 + 1.5 * 3 = 0, so this looks for an active bullet on the
		// jelly's row heading left, back toward column 0.
		MoveBullet back = Engine.Objects.Select(g => g.GetComponent<MoveBullet>()).FirstOrDefault(b => b != null && b.gameObject.activeSelf && b.xMove == -1 && b.transform.position.y == 0);
		Assert.NotNull(back);
		run.Wait(2);
		Assert.Same(jelly, At(run, 2, 3));
		Assert.Equal(24, run.Board.mapNodes[2, 3].countForExplosion);
	}

	[Fact]
	public void TumblerHitOnItsSideFlipsEveryMirror()
	{
		using GameRun run = new GameRun("LevelsComplete", Completed(100));
		run.OpenLevel(101);
		ElementInfo mirror = At(run, 4, 0);
		Assert.Equal(100, mirror.nodeClass.countForExplosion);
		run.Tap(0, 3);
		run.Wait(2);
		// The same mirror now holds 101 instead of 100, showing it was flipped.
		Assert.Equal(101, mirror.nodeClass.countForExplosion);
		Assert.Equal(32, run.Board.mapNodes[1, 3].countForExplosion);
	}
}
