/*
 * Checks how Level and RandomLevel parse level lines: fields split on '^', with the name carrying
 * the id, touches, sub-zone and boss skin, or a level range for random zones. The assembly
 * attribute below turns off xUnit's parallel runs, since GameRun swaps Console output and
 * environment variables for the whole process.
 */
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LevelParsingTests
{
	[Fact]
	public void PlainLevelLineGivesMapTouchesAndOneZone()
	{
		Level level = new Level();
		// SetZone returns the id, 7 from "lvl7_4"; the 4 becomes the touches of zone 1.
		Assert.Equal(7, level.SetZone("lvl7_4^forest_map^0+0+1:1+0+-1"));
		Assert.Equal("forest_map", level.map);
		Assert.False(level.isBoss);
		Assert.Equal(1, level.GetCountSubZones());
		Assert.Equal(4, level.GetTouchesAtZone(1));
		Assert.Equal("0+0+1:1+0+-1", level.GetZone(1));
		// A zone number with no line gives an empty string, not an exception.
		Assert.Equal(string.Empty, level.GetZone(2));
	}

	[Fact]
	public void BossSubZoneLinesAddUpInOneLevel()
	{
		Level level = new Level();
		level.SetZone("lvl10_5_1_skinGolem_BOSS^zombie_map^2+6+45:2+0+0");
		// A second boss line for level 10 adds sub-zone 2 with 4 touches rather than replacing
		// zone 1.
		level.SetZone("lvl10_4_2_skinGolem_BOSS^zombie_map^2+6+45+axe+1+2:1+0+1");
		Assert.True(level.isBoss);
		Assert.Equal(Level.SkinsBoss.GOLEM, level.skinBoss);
		Assert.Equal(2, level.GetCountSubZones());
		Assert.Equal(5, level.GetTouchesAtZone(1));
		Assert.Equal(4, level.GetTouchesAtZone(2));
		Assert.Equal("2+6+45+axe+1+2:1+0+1", level.GetZone(2));
	}

	[Fact]
	public void RandomLevelLineGivesRangeAndRules()
	{
		RandomLevel zone = new RandomLevel();
		// "6-10" gives the start and finish of the range, and the last field is kept whole as the
		// rules.
		zone.SetZone("lvl6-10^mummy_map^0:8:4:2:1");
		Assert.Equal(6, zone.startRangeLevel);
		Assert.Equal(10, zone.finishRangeLevel);
		Assert.Equal("mummy_map", zone.map);
		Assert.Equal("0:8:4:2:1", zone.zonaRules);

		RandomLevel broken = new RandomLevel();
		broken.SetZone("lvl6^mummy_map^0:8:4:2:1");
		// Without a range in the name, the rules are left empty.
		Assert.Equal(string.Empty, broken.zonaRules);
	}
}
