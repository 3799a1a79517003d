using System;
using UnityEngine;
using Xunit;
using static TestGame;

// The world from the start: the clock shown on the debug page through a day, the town lit at
// night, a sunrise's new day, and the clock paused; then the rules it rests on.
public class WorldTests {
	static LightingManager lighting { get { return Singleton<LightingManager>.Instance; } }


	// The screen's line that starts so.
	static string Line(string start) {
		return Array.Find(Do("screen").Split('\n'), line => line.StartsWith(start));
	}

	[Fact]
	public void TheClockRunsThroughTheDayTheTownIsLitAtNightASunriseScoresAndAPausedClockHoldsTheSky() {
		Start();
		SteadySlope();
		Do("press", "release");
		// The debug menu: its frame rate shown keeps it open to the corner's tap after it closes;
		// then the lighting page's clock.
		Do("tap", "tap >", "tap >", "tap >", "tap >", "tap Show Device FPS", "tap >", "tap >", "tap >", "tap >", "tap Show in game clock", "tap x", "wait 2");
		Assert.StartsWith("label Clock Label: 06:4", Line("label Clock"));

		lighting.currentTime = 180;
		Do("wait 0.1");
		Assert.StartsWith("label Clock Label: 00:0", Line("label Clock"));
		Assert.StartsWith("sky 0.05 0.05 0.15, lights on", Line("sky"));

		lighting.currentTime = 265;
		WaitFor(() => Do("screen").Contains(": New Day"), 7);
		Assert.Equal(1, Singleton<StatsManager>.Instance.currentRun.dayCount);
		Assert.True(Singleton<StatsManager>.Instance.currentRun.score >= 1000);

		Do("tap", "tap Pause Clock speed", "tap x", "wait 2");
		string clock = Line("label Clock"), sky = Line("sky");
		Do("wait 3");
		Assert.Equal(clock, Line("label Clock"));
		Assert.Equal(sky, Line("sky"));
	}

	static LightScheme Scheme(float start, float end, float red) {
		LightScheme scheme = new LightScheme();
		scheme.startTime = start;
		scheme.endTime = end;
		scheme.skyColor1 = new Color(red, 0, 0, 1);
		return scheme;
	}

	[Fact]
	public void TheSkyBlendsAcrossTheGapBeforeASchemeFromThePreviousOnesEnd() {
		Start();
		lighting.weatherSystems[0].lightSchemes = new LightScheme[] { Scheme(0, 100, 0), Scheme(200, 240, 1), Scheme(260, 300, 0.5f) };
		float[] times = { 50, 150, 190, 220 };
		float[] reds = { 0, 0.5f, 0.9f, 1 };
		for (int i = 0; i < times.Length; i++) {
			lighting.currentTime = times[i];
			lighting.CalculateLighting(true);
			Assert.Equal(reds[i], Camera.main.backgroundColor.r, 3);
		}
		// Just past midnight, inside the last scheme's window that runs across it.
		lighting.weatherSystems[0].lightSchemes = new LightScheme[] { Scheme(40, 100, 0), Scheme(200, 240, 1), Scheme(300, 20, 0.5f) };
		lighting.currentTime = 10;
		lighting.CalculateLighting(true);
		Assert.Equal(0.5f, Camera.main.backgroundColor.r, 3);
	}

	[Fact]
	public void TheDevicesLanguageShowsWhereListedElseEnglishAndNumbersTakeItsCulture() {
		try {
			Environment.SetEnvironmentVariable("GAME_LANGUAGE", "Japanese");
			Start();
			Assert.Contains("label Title Label: Tap to ride", Do("wait 0.1", "screen"));
			Assert.Equal("en-US", LocalisationManager.currentCulture.Name);
			Environment.SetEnvironmentVariable("GAME_LANGUAGE", "German");
			Start();
			Assert.Contains("label Title Label: Tippen und losfahren", Do("wait 0.1", "screen"));
			Assert.Equal("1.234", 1234.ToString("n0", LocalisationManager.currentCulture));
			// The title's label format, the stats' captions and the menu's page titles too.
			Environment.SetEnvironmentVariable("GAME_LANGUAGE", "French");
			string dir = Start();
			Singleton<iCloudSyncManager>.Instance.SaveProfile();
			Start(dir);
			Assert.Contains("label Best Distance Label: Meilleure : 0 m", Do("wait 0.1", "screen"));
			string stats = Do("tap Menu", "wait 1", "tap 3 Stats", "wait 1", "screen");
			Assert.Contains("label Caption: Pièces", stats);
			Assert.Contains("label 3 Stats: Statistiques", stats);
		} finally {
			Environment.SetEnvironmentVariable("GAME_LANGUAGE", null);
		}
	}

	[Fact]
	public void WithTheSoundAndMusicOffNothingPlays() {
		Start();
		Do("press", "release", "wait 2");
		Assert.Contains("sound Snow Loop", Do("screen"));
		Singleton<AudioManager>.Instance.soundOn = false;
		Singleton<AudioManager>.Instance.musicOn = false;
		Assert.Null(Singleton<AudioManager>.Instance.PlaySound("Jump"));
		Assert.DoesNotContain("sound ", Do("wait 0.1", "press", "release", "wait 0.5", "screen"));
	}
}
