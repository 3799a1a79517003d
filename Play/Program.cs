using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host's part of the engine: builds the scene, plays it at 60 frames a second and reads the
/// player's input from standard input, one command a line, until quit or the end of input.
/// </summary>
public static class Program {
	// The scripts that add made, by name: the only ones that set and inspect reach.
	static Dictionary<string, Component> addedScripts = new Dictionary<string, Component>();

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
		addedScripts.Clear();
		Host.buildLevel = GameScene.Build;
		// The level that opens: the game, or the capture scene with GAME_LEVEL=1.
		GameScene.Build(Environment.GetEnvironmentVariable("GAME_LEVEL") == "1" ? 1 : 0);
		Host.Frame();
	}

	/// <summary>Runs one command; false once the app is to close.</summary>
	public static bool Command(string line, TextWriter output) {
		string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		switch (words[0]) {
		case "press":
		case "release":
			// On the NGUI object named, or on the screen, where a popup that covers it takes the touch.
			bool down = words[0] == "press";
			if (words.Length > 1) UICamera.Press(words[1], down);
			else {
				Host.mouseDown = down;
				UICamera.Touch(down, Singleton<GUIManager>.Instance.screenSizeUI);
			}
			Host.Frame();
			break;
		case "wait":
			Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
			break;
		case "tap":
			// An NGUI object by that name takes the touch; otherwise it is a debug menu button (with
			// no name, the debug menu's unlabelled hot corner).
			string name = words.Length > 1 ? words[1] : "";
			if (!UICamera.Tap(name)) Host.Click(name);
			Host.Frame();
			break;
		case "add":
			// The game's script on a new object at the rider's position, as a user adds it in a scene.
			GameObject added = new GameObject(words[1]);
			added.transform.position = Singleton<Player>.Instance.transform.position;
			addedScripts[words[1]] = added.AddComponent(Type.GetType(words[1] + ", Assembly-CSharp"));
			Host.Frame();
			break;
		case "set":
		case "inspect":
			// The public fields of a script that add made, as the inspector shows them; set writes
			// one first.
			string[] args = words[1].Split(' ');
			Component script;
			if (!addedScripts.TryGetValue(args[0], out script) || script == null) {
				output.WriteLine("unknown script: " + args[0]);
				break;
			}
			if (words[0] == "set") {
				FieldInfo field = script.GetType().GetField(args[1]);
				field.SetValue(script, field.FieldType.IsEnum ? Enum.Parse(field.FieldType, args[2]) : field.FieldType == typeof(LayerMask) ? (LayerMask)int.Parse(args[2]) : Convert.ChangeType(args[2], field.FieldType, CultureInfo.InvariantCulture));
				Host.Frame();
			}
			foreach (FieldInfo f in script.GetType().GetFields()) {
				object value = f.GetValue(script);
				output.WriteLine(args[0] + "." + f.Name + ": " + Convert.ToString(value is LayerMask ? (int)(LayerMask)value : value, CultureInfo.InvariantCulture));
			}
			break;
		case "slide":
			// The Nth slider drawn (from the top of the debug menu's page) slides to VALUE.
			string[] slide = words[1].Split(' ');
			Host.Slide(int.Parse(slide[0]), float.Parse(slide[1], CultureInfo.InvariantCulture));
			Host.Frame();
			break;
		case "swipe":
			// A finger drawn three quarters across the screen, left or right; NGUI passes the drag
			// to the scroll views.
			Host.mouseDown = true;
			Host.Frame();
			UICamera.Drag(new Vector2(Screen.width * (words[1] == "left" ? -0.75f : 0.75f), 0));
			Host.mouseDown = false;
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
