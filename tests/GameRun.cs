using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One start of the game, as player/ builds it, with its own PlayerPrefs file and its log captured.
/// Inputs go through the engine as the player's commands do.</summary>
public sealed class GameRun : IDisposable
{
	readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;
	/// <summary>
	/// A unique file per run keeps saved prefs from leaking between tests.
	/// </summary>
	public readonly string prefsPath = Path.Combine(Path.GetTempPath(), "zb-test-" + Guid.NewGuid() + ".txt");

	/// <summary>Starts the game on saved PlayerPrefs given as "key", value pairs (int or string values).</summary>
	public GameRun(params object[] saved)
	{
		// Each pair becomes one line: key, tab, "i" for an int or "s" otherwise, tab, value.
		// ("energy", 50) gives "energy\ti\t50". A trailing key without a value is dropped.
		File.WriteAllLines(prefsPath, Enumerable.Range(0, saved.Length / 2).Select(i => saved[2 * i] + "\t" + (saved[2 * i + 1] is int ? "i" : "s") + "\t" + saved[2 * i + 1]));
		Environment.SetEnvironmentVariable("ZB_PLAYERPREFS", prefsPath);
		// Console.Out is process-wide, so tests run one at a time. Dispose restores it.
		Console.SetOut(log);
		Scene.Build();
		Engine.Run(1f);
	}

	/// <summary>Starts again on the same PlayerPrefs file, as the player does after quitting.</summary>
	public void Restart()
	{
		Scene.Build();
		Engine.Run(1f);
	}

	public static long Now => DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	public static string Completed(int upTo) => string.Concat(Enumerable.Range(1, upTo).Select(i => i + ","));

	public string Log => log.ToString();
	public string Prefs => File.ReadAllText(prefsPath);
	public GameCore Core => GameCore.s_GameCore;
	public GeneratorLevel Board => GeneratorLevel.s_GeneratorLevel;
	public int Touches => Board.stat_click_user;

	public void Click(string name)
	{
		Assert.True(Engine.Click(name), "no active button " + name);
		Engine.Step();
	}

	public GameObject Tap(int col, int row)
	{
		// A cell maps to the world as x = -3 + 1.5·col and y = -4.5 + 1.5·row, so (2, 3) is (0,
		// 0).
		GameObject hit = Engine.Tap(-3 + 1.5f * col, -4.5f + 1.5f * row);
		Engine.Step();
		return hit;
	}

	public void Escape()
	{
		Engine.Run(1.1f);
		Engine.PressKey("escape");
		Engine.Run(1f);
	}

	public void Wait(float seconds) => Engine.Run(seconds);

	public bool Shown(string name) => Engine.Find(name) != null;
	public bool WindowOpen(GUI_Manager.WindowType type) => GUI_Manager.GetInstance().IsWindowOpen(type);
	public IEnumerable<string> Screen => Engine.Screen();

	/// <summary>The sprite name of the active object NAME, or null.</summary>
	public string Sprite(string name) => Engine.Find(name)?.GetComponent<SpriteRenderer>()?.sprite?.name;

	/// <summary>The live zombies on the board, by cell.</summary>
	public Dictionary<(int, int), ElementInfo> Zombies()
	{
		Dictionary<(int, int), ElementInfo> found = new Dictionary<(int, int), ElementInfo>();
		foreach (ElementInfo e in Board.GetListInWork())
			if (e != null && e.gameObject.activeSelf && e.tag == "Zombie" && !e.isExplosionProcess) found[(e.nodeClass.xPos, e.nodeClass.yPos)] = e;
		return found;
	}

	/// <summary>From the title, through the start menu, to the level select.</summary>
	public void OpenLevelSelect()
	{
		Click("Play");
		Wait(1);
		Click("Puzzle");
		Wait(1);
	}

	/// <summary>From the title into level N (on the page that the level select opens).</summary>
	public void OpenLevel(int level)
	{
		OpenLevelSelect();
		// Pages alternate per ten levels. Level 11 gives "levels2_btn_1", and level 21 gives
		// "levels1_btn_1".
		Click("levels" + ((level - 1) / 10 % 2 + 1) + "_btn_" + ((level - 1) % 10 + 1));
		Wait(2);
	}

	/// <summary>From the title into the arcade.</summary>
	public void OpenArcade()
	{
		Click("Play");
		Wait(1);
		Click("Arcade");
		Wait(2);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(prefsPath);
	}
}
