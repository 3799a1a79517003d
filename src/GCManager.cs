using UnityEngine;
using System.Text;
using System.Collections.Generic;

/// <summary>
/// The game's Game Center front end. It signs the player in once they agree (useGameCenter 1),
/// reports achievements and each run's score and distance, and loads the friends and their scores
/// and distances; the distances become friend markers on the slope. It keeps a log for the debug
/// menu.
/// </summary>
public class GCManager : Singleton<GCManager> {

	public string scoreLeaderboardId = "score";
	public string distanceLeaderboardId = "distance";
	public Texture2D defaultAvatar;

	[System.NonSerialized]
	public string playerAlias = string.Empty;
	// Friends' scores and distances, best first; scores stays null until loaded
	[System.NonSerialized]
	public List<GameCenterScore> scores;
	[System.NonSerialized]
	public List<GameCenterScore> distances = new List<GameCenterScore>();
	public StringBuilder _log = new StringBuilder();

	List<GameCenterPlayer> friends = new List<GameCenterPlayer>();
	// The leaderboards still to load, in order; the front one is loading
	Queue<string> boardsToLoad = new Queue<string>();
	bool signInTried;

	public string log {
		get { return _log.ToString(); }
	}

	// The player agreed to use Game Center (useGameCenter: -1 declined, 0 not asked, 1 agreed)
	public bool playerConsentGiven {
		get { return Singleton<StatsManager>.Instance.statsProfile.useGameCenter == 1; }
	}

	public bool isGameCenterActive {
		get { return playerConsentGiven && GameCenterBinding.isPlayerAuthenticated(); }
	}

	void OnEnable() {
		GameCenterManager.playerAuthenticatedEvent += PlayerAuthenticated;
		GameCenterManager.playerDataLoadedEvent += FriendsLoaded;
		GameCenterManager.scoresLoadedEvent += ScoresLoaded;
		GameCenterManager.achievementsLoadedEvent += AchievementsLoaded;
	}

	void OnDisable() {
		GameCenterManager.playerAuthenticatedEvent -= PlayerAuthenticated;
		GameCenterManager.playerDataLoadedEvent -= FriendsLoaded;
		GameCenterManager.scoresLoadedEvent -= ScoresLoaded;
		GameCenterManager.achievementsLoadedEvent -= AchievementsLoaded;
	}

	void Update() {
		// A player who agreed before is signed in again once their profile is loaded
		if (!signInTried && playerConsentGiven) {
			SignIn();
		}
	}

	void Log(string line) {
		_log.Append(line).Append('\n');
	}

	// Asking to sign in is the player's agreement
	public void SignIn() {
		signInTried = true;
		Singleton<StatsManager>.Instance.statsProfile.useGameCenter = 1;
		Log("Authenticating local player");
		GameCenterBinding.authenticateLocalPlayer();
	}

	void PlayerAuthenticated() {
		playerAlias = GameCenterBinding.playerAlias();
		Log("Player authenticated: " + playerAlias);
		RetrieveFriends(true);
		RetrieveFriendScoresAndDistances();
	}

	public void GetAchievements() {
		Log("Requesting achievements");
		GameCenterBinding.getAchievements();
	}

	void AchievementsLoaded(List<GameCenterAchievement> achievements) {
		Log(achievements.Count + " achievements:");
		for (int i = 0; i < achievements.Count; i++) {
			Log(string.Format("  {0} {1}%", achievements[i].identifier, achievements[i].percentComplete));
		}
	}

	public void ReportAchievement(string id, float percent) {
		if (!isGameCenterActive || string.IsNullOrEmpty(id)) {
			return;
		}
		Log(string.Format("Achievement {0} at {1}%", id, percent));
		GameCenterBinding.reportAchievement(id, percent);
	}

	// The run's score and distance go to their leaderboards, and the friends' lists are reloaded
	public void ReportScores(int score, int distance) {
		if (!isGameCenterActive) {
			return;
		}
		Log(string.Format("Reporting score {0}, distance {1}", score, distance));
		GameCenterBinding.reportScore(score, scoreLeaderboardId);
		GameCenterBinding.reportScore(distance, distanceLeaderboardId);
		RetrieveFriendScoresAndDistances();
	}

	public void RetrieveFriends(bool loadProfileImages) {
		if (!isGameCenterActive) {
			return;
		}
		Log("Requesting friends");
		GameCenterBinding.retrieveFriends(loadProfileImages);
	}

	void FriendsLoaded(List<GameCenterPlayer> players) {
		friends = players;
		Log(players.Count + " friends loaded");
	}

	public GameCenterPlayer FindFriendWithId(string playerId) {
		for (int i = 0; i < friends.Count; i++) {
			if (friends[i].playerId == playerId) {
				return friends[i];
			}
		}
		return null;
	}

	// Loads the friends' scores, then their distances; one leaderboard at a time, so each answer
	// belongs to the front of the queue
	public void RetrieveFriendScoresAndDistances() {
		if (!isGameCenterActive) {
			return;
		}
		bool idle = boardsToLoad.Count == 0;
		boardsToLoad.Enqueue(scoreLeaderboardId);
		boardsToLoad.Enqueue(distanceLeaderboardId);
		if (idle) {
			LoadNextBoard();
		}
	}

	void LoadNextBoard() {
		Log("Requesting friends' scores on " + boardsToLoad.Peek());
		GameCenterBinding.retrieveScores(true, GameCenterLeaderboardTimeScope.AllTime, 1, 25, boardsToLoad.Peek());
	}

	void ScoresLoaded(List<GameCenterScore> loaded) {
		if (boardsToLoad.Count == 0) {
			return;
		}
		string board = boardsToLoad.Dequeue();
		Log(string.Format("{0} scores on {1}", loaded.Count, board));
		if (board == scoreLeaderboardId) {
			scores = loaded;
		} else {
			distances = loaded;
			// The friends' distances are marked on the slope
			if (Singleton<WaypointManager>.Instance != null) {
				Singleton<WaypointManager>.Instance.CreateFriendWaypoints();
			}
		}
		if (boardsToLoad.Count > 0) {
			LoadNextBoard();
		}
	}
}
