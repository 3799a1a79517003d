// Stand-in for Prime31's GameCenterBinding (iOS Game Center plug-in): a local player who signs in when
// asked; scores and achievements are kept for the run; friends (and their scores) are the ones a test
// puts in the lists.
using System.Collections.Generic;
using UnityEngine;

public static class GameCenterBinding {
    public static List<GameCenterPlayer> friends = new List<GameCenterPlayer>();
    public static List<GameCenterScore> scores = new List<GameCenterScore>(); // every leaderboard's

    const string localId = "G:local";
    const string localAlias = "Local Player";

    static bool authenticated;
    static Dictionary<string, float> achievements = new Dictionary<string, float>(); // id -> percent

    static GameCenterBinding() {
        Host.resetting += () => {
            authenticated = false;
            friends.Clear();
            scores.Clear();
            achievements.Clear();
        };
    }

    public static void authenticateLocalPlayer() {
        authenticated = true;
        GameCenterManager.PlayerAuthenticated();
    }

    public static bool isPlayerAuthenticated() {
        return authenticated;
    }

    public static string playerAlias() {
        return authenticated ? localAlias : null;
    }

    public static void retrieveFriends(bool loadProfileImages) {
        GameCenterManager.PlayerDataLoaded(new List<GameCenterPlayer>(friends));
    }

    // The leaderboard keeps the player's best.
    public static void reportScore(long score, string leaderboardId) {
        foreach (GameCenterScore s in scores) {
            if (s.category == leaderboardId && s.playerId == localId) {
                if (score > s.value) s.value = score;
                return;
            }
        }
        GameCenterScore added = new GameCenterScore();
        added.category = leaderboardId;
        added.playerId = localId;
        added.alias = localAlias;
        added.value = score;
        scores.Add(added);
    }

    // The board's scores (the player's and friends' only when asked), best first, ranks start to end
    // counted from 1. Every score is from this run, so it is inside any time scope.
    public static void retrieveScores(bool friendsOnly, GameCenterLeaderboardTimeScope timeScope, int start, int end, string leaderboardId) {
        List<GameCenterScore> board = new List<GameCenterScore>();
        foreach (GameCenterScore s in scores) {
            if (s.category == leaderboardId && (!friendsOnly || s.playerId == localId || friends.Exists(f => f.playerId == s.playerId))) {
                board.Add(s);
            }
        }
        board.Sort((a, b) => b.value.CompareTo(a.value));
        int first = Mathf.Clamp(start - 1, 0, board.Count);
        GameCenterManager.ScoresLoaded(board.GetRange(first, Mathf.Clamp(end - first, 0, board.Count - first)));
    }

    // Progress only goes up, as Game Center keeps it.
    public static void reportAchievement(string achievementId, float percentComplete) {
        float before;
        if (!achievements.TryGetValue(achievementId, out before) || percentComplete > before) {
            achievements[achievementId] = percentComplete;
        }
    }

    public static void getAchievements() {
        List<GameCenterAchievement> list = new List<GameCenterAchievement>();
        foreach (KeyValuePair<string, float> a in achievements) {
            GameCenterAchievement achievement = new GameCenterAchievement();
            achievement.identifier = a.Key;
            achievement.percentComplete = a.Value;
            list.Add(achievement);
        }
        GameCenterManager.AchievementsLoaded(list);
    }

    public static void resetAchievements() {
        achievements.Clear();
    }
}
