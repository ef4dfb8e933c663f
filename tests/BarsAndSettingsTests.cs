/*
 * Drives the game through GameRun to check the top bars and the settings window. The energy bar
 * shows saved energy as digits and the minutes to the next point, and the money bar shows gold. A
 * language choice is saved to PlayerPrefs and applied to sprites and window text. The sound toggle
 * mutes and unmutes, and the system UI culture picks the language on a first start.
 */
using System.Globalization;
using Xunit;
using static GameRun;

public class BarsAndSettingsTests
{
	[Fact]
	public void EnergyBarShowsEnergyAndTheTimeToTheNextPointAndMoneyBarTheGold()
	{
		using GameRun run = new GameRun("energy", 50, "energy_time", (Now - 20).ToString(), "gold", 1234);
		run.Click("Play");
		run.Wait(1.5f);
		Assert.Equal("energy_bg_normal", run.Sprite("energy_bg"));
		// The energy digits 5 and 0 fill the first two slots; a two-digit value leaves the third
		// slot hidden.
		Assert.Equal("green_small_5", run.Sprite("energy_1"));
		Assert.Equal("green_small_0", run.Sprite("energy_2"));
		Assert.False(run.Shown("energy_3"));
		// The minute digits to the next point read 0 then 1.
		Assert.Equal("orange_light_0", run.Sprite("energy_min_1"));
		Assert.Equal("orange_light_1", run.Sprite("energy_min_2"));
		Assert.True(run.Shown("energy_sec_2"));

		run.Click("EnergyShop");
		run.Wait(1);
		Assert.True(run.Shown("shop_panel_energy"));
		// Gold 1234 is split into one sprite per digit: money_1 shows the first digit and money_4
		// the last.
		Assert.Equal("silver_big_1", run.Sprite("money_1"));
		Assert.Equal("silver_big_4", run.Sprite("money_4"));
	}

	[Fact]
	public void EnergyGainsAPointWhenItsTimeRunsOutAndShowsFullAtAHundred()
	{
		using (GameRun run = new GameRun("energy", 50, "energy_time", (Now - 90).ToString()))
		{
			run.Wait(1.5f);
			// Energy_time 90 seconds back is old enough that the startup second plus this wait
			// adds one point.
			Assert.Equal(51, run.Core.user_energy);
		}
		using (GameRun run = new GameRun("energy", 100))
		{
			run.Click("Play");
			run.Wait(1.5f);
			Assert.Equal("energy_bg_full", run.Sprite("energy_bg"));
			Assert.False(run.Shown("energy_min_1"));
			// At 100 the minute counter is hidden and the first digit slot shows 1.
			Assert.Equal("green_small_1", run.Sprite("energy_1"));
		}
	}

	[Fact]
	public void LanguageChoiceIsSavedAndAppliedToTheWindowsAndSoundCanBeMuted()
	{
		using GameRun run = new GameRun();
		run.Click("Settings");
		run.Wait(1);
		run.Click("LangRu");
		Assert.Equal(Localize.LanguageType.RU, Localize.GetInstance().currentLanguage);
		// PlayerPrefs lines are key, type letter and value joined by tabs, the format GameRun
		// itself writes, so RU is saved as the int 2.
		Assert.Contains("Localize\ti\t2", run.Prefs);
		Assert.Equal("play_btn_spr_ru", run.Sprite("Play"));
		// Screen entries read as name, sprite or quoted text, then a position.
		Assert.Contains("LangRu: lang_ru_img_ru (39, 1)", run.Screen);

		run.Click("Sound");
		Assert.True(SoundsController.GetInstance().isMuteSound);
		Assert.True(SoundsController.GetInstance().isMuteMusic);
		Assert.Contains("Sound: sound_off (40, -1)", run.Screen);
		// A second click unmutes, and the background loop plays again.
		run.Click("Sound");
		Assert.False(SoundsController.GetInstance().isMuteMusic);
		Assert.True(SoundsController.GetInstance().audioBackCircleSource.isPlaying);

		run.Click("SettingsClose");
		run.Wait(1);
		run.OpenLevel(1);
		run.Click("PauseButton");
		run.Wait(1);
		Assert.Contains("pause_title: \"Пауза\" (40, 2)", run.Screen);
		Assert.Equal("bottompanel_level_ru", run.Sprite("level_label"));
	}

	[Fact]
	public void FirstStartTakesTheSystemLanguage()
	{
		CultureInfo culture = CultureInfo.CurrentUICulture;
		try
		{
			// Ukrainian UI culture counts as a Russian-speaking system here.
			CultureInfo.CurrentUICulture = new CultureInfo("uk-UA");
			using GameRun run = new GameRun();
			Assert.Equal(Localize.LanguageType.RU, Localize.GetInstance().currentLanguage);
			Assert.Equal("play_btn_spr_ru", run.Sprite("Play"));
		}
		finally
		{
			// Restored in finally so later tests don't start under uk-UA even when an assertion
			// throws.
			CultureInfo.CurrentUICulture = culture;
		}
	}
}
