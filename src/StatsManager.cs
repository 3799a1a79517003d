using UnityEngine;
using SerializableClasses;

/// <summary>
/// Holds this device's saved profile and the current run's counters; the game adds to both as
/// things happen. A run starts when play begins and ends at game over (or any screen after it):
/// then its score, distance and play time go into the profile and the leaderboards, and the
/// profile is saved.
/// </summary>
public class StatsManager : Singleton<StatsManager> {

	/// <summary>
	/// One run's counters, named as the profile's stats.
	/// </summary>
	public class RunStats {
		public int timesFlipped;
		public int rampsJumped;
		public int icePatchesSlid;
		public int timesJumped;
		public int badLandings;
		public int chasmsJumped;
		public int flipsLanded;
		public int chasmsFallenIn;
		public int snowboardsStuckInSnow;
		public int dayCount;
		public int lightningStrikes;
		public int[] weatherCount;                      // one a weather system
		public int[] powerupsCollected = new int[2];    // [0] magnet, [1] invincibility
		public int bestChainScore;
		public int score;                               // banked chains, singles and events
		public int distance;                            // furthest x reached (markers sit at world x)
		public int coins;                               // coins collected (a coin's StatValue "coins" adds here)

		public RunStats(int weatherSystems) {
			weatherCount = new int[weatherSystems];
		}
	}

	// Flips landed since the rider last crashed (MovementSnowboard counts and clears it)
	public int flipsSinceLastCrash;
	[HideInInspector]
	public bool runActive;

	StatProfile profile;
	RunStats run;
	float runStartTime;
	bool newHighScore;
	GameState lastState;

	public StatProfile statsProfile {
		get {
			if (profile == null) {
				statsProfile = new StatProfile(SystemInfo.deviceModel, SystemInfo.deviceUniqueIdentifier);
			}
			return profile;
		}
		set {
			profile = value;
		}
	}

	public RunStats currentRun {
		get {
			if (run == null) {
				run = NewRun();
			}
			return run;
		}
	}

	void Update() {
		GameState state = Singleton<GameStateManager>.Instance.currentGameState;
		if (state == GameState.Gameplay && !runActive) {
			StartRun();
		} else if (runActive && (state == GameState.GameOver || state == GameState.LevelUp || state == GameState.EndOfRun || state == GameState.TitleScreen)) {
			EndRun();
		}

		if (runActive) {
			currentRun.distance = Mathf.Max(currentRun.distance, (int)Singleton<Player>.Instance.transform.position.x);
		}
		if (flipsSinceLastCrash > statsProfile._mostFlipsWithoutCrashing) {
			statsProfile._mostFlipsWithoutCrashing = flipsSinceLastCrash;
		}

		// The end-of-run screen shows the badge when the run beat the best score; the goals
		// marked on the level-up screen are saved
		if (state == GameState.EndOfRun && lastState != GameState.EndOfRun) {
			Singleton<GuiEndOfRun>.Instance.ShowHighScoreBadge(newHighScore);
			Singleton<iCloudSyncManager>.Instance.SaveProfile();
		}
		lastState = state;
	}

	RunStats NewRun() {
		LightingManager lighting = Singleton<LightingManager>.Instance;
		return new RunStats(lighting != null ? lighting.weatherSystems.Length : 0);
	}

	void StartRun() {
		runActive = true;
		run = NewRun();
		flipsSinceLastCrash = 0;
		newHighScore = false;
		runStartTime = Time.time;
		// A chain left standing from before the run is dropped
		Singleton<ScoreManager>.Instance.LoseChainScore();
	}

	/// <summary>
	/// Adds the run to the profile, reports it to the leaderboards and saves the profile.
	/// </summary>
	public void EndRun() {
		runActive = false;
		RunStats r = currentRun;
		StatProfile p = statsProfile;
		newHighScore = r.score > 0 && r.score > p.bestTotalScore;
		p._score += r.score;
		p._bestTotalScore = Mathf.Max(p._bestTotalScore, r.score);
		p._bestDistance = Mathf.Max(p._bestDistance, r.distance);
		p._metersTravelled += r.distance;
		p._totalPlayTime += (int)(Time.time - runStartTime);

		Singleton<GCManager>.Instance.ReportScores(r.score, r.distance);
		Singleton<iCloudSyncManager>.Instance.SaveProfile();
	}
}
