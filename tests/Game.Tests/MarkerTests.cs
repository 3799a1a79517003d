using System;
using SerializableClasses;
using UnityEngine;
using Xunit;
using static TestGame;

// The markers from the start: the best distance and the friends' distances stand on the hill and
// the rider passes them; then the rules they rest on.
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
		Start();
		WaypointManager markers = Singleton<WaypointManager>.Instance;
		profile.bestDistance = 300;
		markers.CreateBestDistanceWaypoint();
		Assert.Null(markers.bestDistanceWaypoint);
		// The first run starts before the tutorial is done.
		Do("press", "release", "wait 0.5");
		Assert.Null(markers.bestDistanceWaypoint);
		markers.CreateBestDistanceWaypoint();
		Assert.NotNull(GameObject.Find("Waypoint Best Distance"));
		profile.bestDistance = 0;
		markers.CreateBestDistanceWaypoint();
		Do("wait 0.1");
		Assert.Null(GameObject.Find("Waypoint Best Distance"));
	}
}
