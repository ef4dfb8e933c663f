// The start: builds the scene, then plays the player's commands from standard input, one a line
// (see README.md), until `quit` or the end of the input. All that the game logs goes to standard output.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		// Build resets and rebuilds everything, so the run below starts from a fresh scene.
		// Run(1f) is the same call `wait 1` makes, so one second of game time passes before any
		// input is read.
		Scene.Build();
		Engine.Run(1f);
		string line;
		// The quit flag is tested before ReadLine, so once `quit` sets it no further line is
		// consumed. A null line, the end of input, also ends the loop.
		while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0) continue;
			Console.WriteLine("> " + line.Trim());
			// A count of 2 keeps the first word as the command and the rest as one argument, so
			// `tap 1.5 2` gives {"tap", "1.5 2"}. The argument is trimmed again in Command.
			Command(line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries));
		}
		return 0;
	}

	static void Command(string[] c)
	{
		string arg = c.Length > 1 ? c[1].Trim() : string.Empty;
		switch (c[0])
		{
			case "click":
				if (!Engine.Click(arg)) Console.WriteLine("no active button " + arg);
				// click, tap and key each end with a single Step, so the effect of the input is
				// processed before the next line is read. A failed click still steps.
				Engine.Step();
				break;
			case "tap":
				string[] xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				// The invariant culture makes `1.5` parse the same whatever the machine's locale
				// is, and anything but exactly two numbers prints the usage line.
				if (xy.Length != 2 || !float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
					|| !float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
				{
					Console.WriteLine("usage: tap X Y");
					break;
				}
				GameObject hit = Engine.Tap(x, y);
				Console.WriteLine(hit == null ? "nothing at " + arg : "tapped " + hit.name);
				Engine.Step();
				break;
			case "key":
				Engine.PressKey(arg);
				Engine.Step();
				break;
			case "focus":
				Engine.Focus(false);
				Engine.Step();
				Engine.Focus(true);
				Engine.Step();
				break;
			case "wait":
				if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) Engine.Run(seconds);
				else Console.WriteLine("usage: wait SECONDS");
				break;
			case "screen":
				foreach (string drawn in Engine.Screen()) Console.WriteLine("  " + drawn);
				break;
			case "quit":
				Application.Quit();
				break;
			default:
				Console.WriteLine("commands: click NAME, tap X Y, key escape, focus, wait S, screen, quit");
				break;
		}
	}
}
