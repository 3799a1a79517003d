using System;
using System.IO;
using Xunit;

// The start as the tests drive it: Play's scene with its own folders, and Play's commands.
public static class TestGame {
	// A fresh start with its own save and cloud folders, or a start again on those of dir.
	public static string Start(string dir = null) {
		dir = dir ?? Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(dir, "save"));
		Environment.SetEnvironmentVariable("GAME_ICLOUD_DIR", Path.Combine(dir, "icloud"));
		Program.Start();
		return dir;
	}

	// Runs the commands as Play reads them and returns what they printed.
	public static string Do(params string[] commands) {
		StringWriter output = new StringWriter();
		foreach (string command in commands) Program.Command(command, output);
		return output.ToString();
	}

	// Plays on until the condition holds, at most seconds long.
	public static void WaitFor(Func<bool> condition, float seconds) {
		for (float t = 0; t < seconds && !condition(); t += 0.1f) Do("wait 0.1");
		Assert.True(condition());
	}
}
