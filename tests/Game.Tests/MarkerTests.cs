using System;
using System.IO;
using System.Linq;
using SerializableClasses;
using UnityEngine;
using Xunit;
using static TestGame;

// The markers from the start: the best distance and the friends' distances stand on the hill and
// the rider passes them; then the rules they rest on, and the capture scene's numbered frames.
public class MarkerTests {
	static Player player { get { return Singleton<Player>.Instance; } }
	static StatProfile profile { get { return Singleton<StatsManager>.Instance.statsProfile; } }

	[Fact]
	public void ARunShowsTheBestDistanceAndTheFriendsMarkersAndPassesThem() {
		Environment.SetEnvironmentVariable("GAME_FRIENDS", "Ann:150,Ben:260");
		try {
			// A saved profile past the tutorial, with a best distance, signed in to Game Center.
			string dir = Start();
			profile.bestDistance = 200;
			profile.tutorialComplete = 1;
			Singleton<GCManager>.Instance.SignIn();
			Singleton<iCloudSyncManager>.Instance.SaveProfile();
			Start(dir);
			SteadySlope();
			Do("press", "release", "wait 0.5");
			string screen = Do("screen");
			foreach (string marker in new[] { "Best Distance: 200", "Ann: 150", "Ben: 260" }) {
				string[] name = marker.Split(':');
				Assert.Contains("label Marker Name: " + name[0] + "\nlabel Marker Distance:" + name[1] + " m", screen);
				Assert.Equal(int.Parse(name[1]), GameObject.Find("Waypoint " + name[0]).transform.position.x);
			}
			WaitFor(() => player.transform.position.x > 260, 20);
		} finally {
			Environment.SetEnvironmentVariable("GAME_FRIENDS", null);
		}
	}

	[Fact]
	public void ABestDistanceMarkerStandsOnlyInGameplayAfterTheTutorialAndForABestDistance() {
		Start(null, true);
		WaypointManager markers = Singleton<WaypointManager>.Instance;
		profile.bestDistance = 300;
		markers.CreateBestDistanceWaypoint();
		Assert.Null(markers.bestDistanceWaypoint);
		// The first run starts before the tutorial is done.
		Do("wait 0.5", "press", "release", "wait 0.5");
		Assert.Null(markers.bestDistanceWaypoint);
		Singleton<TutorialManager>.Instance.tutorialComplete = true;
		markers.CreateBestDistanceWaypoint();
		Assert.NotNull(GameObject.Find("Waypoint Best Distance"));
		profile.bestDistance = 0;
		markers.CreateBestDistanceWaypoint();
		Do("wait 0.1");
		Assert.Null(GameObject.Find("Waypoint Best Distance"));
	}

	[Fact]
	public void TheCaptureSceneRunsItsEventsAndWritesFramesNumberedToFourDigits() {
		Environment.SetEnvironmentVariable("GAME_LEVEL", "1");
		try {
			string dir = Start();
			Do("wait 10");
			Assert.Equal(GameState.Capture, Singleton<GameStateManager>.Instance.currentGameState);
			Assert.All(Singleton<ScriptedEventManager>.Instance.scriptedEvents, e => Assert.True(e.executed));
			Assert.True(Singleton<StatsManager>.Instance.currentRun.timesFlipped > 0);
			// Recording over, game time follows real time again.
			Assert.Equal(0, Time.captureFramerate);
			string[] frames = Directory.GetFiles(Path.Combine(dir, "save", "CaptureOutput", "Take")).Select(Path.GetFileName).OrderBy(f => f).ToArray();
			Assert.True(frames.Length > 30);
			for (int i = 0; i < frames.Length; i++) Assert.Equal("shot" + i.ToString("0000") + ".png", frames[i]);
		} finally {
			Environment.SetEnvironmentVariable("GAME_LEVEL", null);
		}
	}
}
