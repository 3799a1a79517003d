// Stand-in for Prime31's GameCenterBinding (iOS Game Center plug-in): a local player who signs in when
// asked, with the friends that the GAME_FRIENDS setting names ("Name:value,...", each friend's value
// on every leaderboard); the player's scores and achievements are kept for the run.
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
        List<GameCenterPlayer> players = new List<GameCenterPlayer>();
        foreach (GameCenterScore friend in Friends()) {
            GameCenterPlayer player = new GameCenterPlayer();
            player.playerId = friend.playerId;
            player.displayName = friend.alias;
            players.Add(player);
        }
        GameCenterManager.PlayerDataLoaded(players);
    }

    static List<GameCenterScore> Friends() {
        List<GameCenterScore> friends = new List<GameCenterScore>();
        foreach (string entry in Settings.friends.Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries)) {
            string[] parts = entry.Split(':');
            GameCenterScore friend = new GameCenterScore();
            friend.playerId = "G:" + parts[0].Trim();
            friend.alias = parts[0].Trim();
            friend.value = long.Parse(parts[1]);
            friends.Add(friend);
        }
        return friends;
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

    // The friends' values and the player's score once one is reported, best first (the time scope
    // and the ranks asked for hold them all).
    public static void retrieveScores(bool friendsOnly, GameCenterLeaderboardTimeScope timeScope, int start, int end, string leaderboardId) {
        List<GameCenterScore> board = Friends();
        GameCenterScore best;
        if (scores.TryGetValue(leaderboardId, out best)) board.Add(best);
        board.Sort((a, b) => b.value.CompareTo(a.value));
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
