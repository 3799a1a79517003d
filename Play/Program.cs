using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The host's part of the engine: builds the scene, plays it at 60 frames a second and reads the
/// player's input from standard input, one command a line, until quit or the end of input.
/// </summary>
public static class Program {
	public static int Main(string[] args) {
		Start();
		string line;
		while ((line = Console.ReadLine()) != null) {
			if (!Command(line, Console.Out)) break;
		}
		Host.Quit();
		return 0;
	}

	/// <summary>Resets the engine and loads the scene, as the app does when it opens.</summary>
	public static void Start() {
		Host.Reset();
		Host.buildLevel = GameScene.Build;
		GameScene.Build(0);
		Host.Frame();
	}

	/// <summary>Runs one command; false once the app is to close.</summary>
	public static bool Command(string line, TextWriter output) {
		string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		switch (words[0]) {
		case "press":
			Host.mouseDown = true;
			Host.Frame();
			break;
		case "release":
			Host.mouseDown = false;
			Host.Frame();
			break;
		case "wait":
			Host.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
			break;
		case "tap":
			// An NGUI object by that name takes the touch; otherwise it is a debug menu button (with
			// no name, the debug menu's unlabelled hot zone).
			if (words.Length < 2) Host.Click("");
			else if (!UICamera.Tap(words[1])) Host.Click(words[1]);
			Host.Frame();
			break;
		case "screen":
			GameScene.Print(output);
			break;
		case "quit":
			return false;
		default:
			output.WriteLine("unknown command: " + words[0]);
			break;
		}
		return true;
	}
}
