// Stand-in for Prime31's GameCenterBinding (iOS Game Center plug-in): a local player who signs in when
// asked and has no friends; the player's scores and achievements are kept for the run.
using System.Collections.Generic;
using UnityEngine;

public static class GameCenterBinding {
    const string localId = "G:local";
    const string localAlias = "Local Player";

    static bool authenticated;
    static Dictionary<string, GameCenterScore> scores = new Dictionary<string, GameCenterScore>(); // leaderboard -> the player's best
    static Dictionary<string, float> achievements = new Dictionary<string, float>(); // id -> percent

    static GameCenterBinding() {
        Host.resetting += () => {
            authenticated = false;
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
        GameCenterManager.PlayerDataLoaded(new List<GameCenterPlayer>());
    }

    // The leaderboard keeps the player's best.
    public static void reportScore(long score, string leaderboardId) {
        GameCenterScore best;
        if (!scores.TryGetValue(leaderboardId, out best)) {
            best = new GameCenterScore();
            best.playerId = localId;
            best.alias = localAlias;
            best.value = score;
            scores[leaderboardId] = best;
        }
        if (score > best.value) best.value = score;
    }

    // With no friends, the board holds only the player's score (rank 1, inside any time scope and
    // the ranks the game asks for), once one is reported.
    public static void retrieveScores(bool friendsOnly, GameCenterLeaderboardTimeScope timeScope, int start, int end, string leaderboardId) {
        List<GameCenterScore> board = new List<GameCenterScore>();
        GameCenterScore best;
        if (scores.TryGetValue(leaderboardId, out best)) board.Add(best);
        GameCenterManager.ScoresLoaded(board);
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
