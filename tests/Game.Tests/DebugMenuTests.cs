using UnityEngine;
using Xunit;
using static TestGame;

// The debug menu from the start: its hot zone in a run, its fourteen pages, some of their
// controls, and the run going on after; then the rules it rests on.
public class DebugMenuTests {
	static GameState state { get { return Singleton<GameStateManager>.Instance.currentGameState; } }

	[Fact]
	public void ARunsDebugMenuShowsEveryPageAndItsControlsWorkOnWhatTheyName() {
		Start();
		// A tap in the hot zone on the title is not the menu's.
		Do("tap");
		Assert.Equal(GameState.TitleScreen, state);
		Do("press", "release", "wait 2", "tap");
		Assert.Equal(GameState.Debug, state);
		Vector3 at = Singleton<Player>.Instance.transform.position;
		for (int page = 1; page <= 14; page++) {
			string screen = Do("wait 0.05", "screen");
			Assert.Contains("debug <color=black><size=23>Page " + page + " / 14</size></color>", screen);
			Assert.DoesNotContain("An exception occurred", screen);
			// Debug Settings: the overlay that keeps the menu at hand, and what it names.
			if (page == 5) Do("tap Show Device FPS", "tap Disable Game Over", "tap Wingsuit available");
			// Goals: one level up. Language: French. Lighting: the time of day slid to noon.
			if (page == 7) Do("tap +");
			if (page == 8) Do("tap French");
			if (page == 9) Do("slide 1 0");
			Do("tap >");
		}
		Do("tap x", "wait 2.5");
		Assert.Equal(GameState.Gameplay, state);
		Assert.True(Singleton<Player>.Instance.transform.position.x > at.x);
		Assert.True(Singleton<DebugManager>.Instance.disableGameOver);
		Assert.True(Singleton<Player>.Instance.wingsuitAvailable);
		Assert.Equal(1, Singleton<GoalManager>.Instance.currentLevel);
		Assert.Equal("French", Localization.language);
		Assert.InRange(Singleton<LightingManager>.Instance.currentTime, 0, 10);
		// The overlay is on, so the hot zone opens the menu again.
		Do("tap");
		Assert.Equal(GameState.Debug, state);
	}

	[Fact]
	public void ThePagesStopAtTheirEndsAndTheHemispherePickerKeepsItsChoice() {
		Start();
		Do("press", "release", "wait 1", "tap");
		Assert.DoesNotContain("debug [<]", Do("wait 0.05", "screen"));
		DebugManager debug = Singleton<DebugManager>.Instance;
		debug.currentPage = 99;
		string last = Do("wait 0.05", "screen");
		Assert.Contains("Page 14 / 14", last);
		Assert.DoesNotContain("debug [>]", last);
		debug.currentPage = 9;
		Do("wait 0.05", "tap Southern", "wait 0.1");
		Assert.Equal(LightingManager.Hemisphere.Southern, Singleton<LightingManager>.Instance.hemisphere);
	}
}
