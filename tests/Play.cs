// Runs the player as a user would: its arguments and its commands, with fresh prefs unless a file is given.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	public static string PrefsFile;

	public static void Start(params string[] args)
	{
		PrefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
		StartWith(PrefsFile, args);
	}

	public static void StartWith(string prefs, params string[] args)
	{
		PrefsFile = prefs;
		Run(() => Program.Start(args.Length > 0 && args[0] == "--prefs" ? args : Concat(args, "--prefs", prefs)));
	}

	static string[] Concat(string[] a, params string[] b) { string[] c = new string[a.Length + b.Length]; a.CopyTo(c, 0); b.CopyTo(c, a.Length); return c; }

	// Runs the commands, one a line, and returns what the player printed.
	public static string Do(string commands)
	{
		string output = Run(() => { foreach (string line in commands.Split('\n')) Program.Execute(line); });
		Assert.DoesNotContain("error: ", output);
		return output;
	}

	static string Run(Action action)
	{
		TextWriter old = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { action(); }
		finally { Console.SetOut(old); }
		return output.ToString();
	}

	// From fresh prefs to the main menu, with the prefs a user's earlier choices left.
	public static void ToMenu(params string[] prefs)
	{
		Start();
		for (int i = 0; i + 1 < prefs.Length; i += 2) PlayerPrefs.SetInt(prefs[i], int.Parse(prefs[i + 1]));
		Do("wait 6");
	}

	// Through the new-race windows to level 4 (timer option 1 or 2) or level 6 (race, option 0).
	public static void Race(int timerOption, params string[] prefs)
	{
		ToMenu(Concat(prefs, "_kTimerOption", timerOption.ToString()));
		Go(timerOption == 0);
	}

	// From the main menu through the new-race windows with the stored mode.
	public static void Go(bool laps)
	{
		Do("tap 80 100\ntap 200 150" + (laps ? "\ntap 200 150" : "") + "\ntap 450 40\nwait 0.2");
	}

	public static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	public static string Text(string name) { return Get<GUIText>(name).text; }
}
