// Plays the program as a player does: Program.Main reads the commands from standard input, and what
// each command printed (sounds, ads, then the screen) comes back on its own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine stand-in is static state: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class Player : TextReader {
	private Queue<string> commands;
	private StringWriter output = new StringWriter ();
	private List<int> marks = new List<int> { 0 };

	/// <summary>A new device with this progress saved on it (ints and strings).</summary>
	public static void NewDevice (params (string key, object value)[] saved) {
		Application.persistentDataPath = Directory.CreateTempSubdirectory ().FullName;
		PlayerPrefs.DeleteAll ();
		foreach ((string key, object value) in saved) {
			if (value is int) {
				PlayerPrefs.SetInt (key, (int)value);
			} else {
				PlayerPrefs.SetString (key, (string)value);
			}
		}
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Starts the program and plays the commands; "tap bee" taps the first bee on the screen. Item 0
	/// is what the start printed, item k what command k printed.
	/// </summary>
	public static string[] Play (params string[] commands) {
		Player player = new Player { commands = new Queue<string> (commands) };
		TextWriter console = Console.Out;
		Console.SetIn (player);
		Console.SetOut (player.output);
		try {
			Program.Main (new string[0]);
		} finally {
			Console.SetOut (console);
		}
		string text = player.output.ToString ();
		return player.marks.Skip (1).Select ((end, i) => text.Substring (player.marks [i], end - player.marks [i])).ToArray ();
	}

	public override string ReadLine () {
		string text = output.ToString ();
		marks.Add (text.Length);
		if (commands.Count == 0) {
			return null;
		}
		string command = commands.Dequeue ();
		if (command == "tap bee") {
			Match bee = Bees (text.Substring (text.LastIndexOf ("== "))) [0];
			command = "tap " + bee.Groups [1] + " " + bee.Groups [2];
		}
		return command;
	}

	/// <summary>The bees on a screen, with their x and y.</summary>
	public static MatchCollection Bees (string screen) {
		return Regex.Matches (screen, @"Bee\(Clone\): sprite bee at \((\S+), (\S+)\)");
	}
}
