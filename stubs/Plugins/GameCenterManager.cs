// Stand-in for Prime31's GameCenterManager (iOS Game Center plug-in): the events the sign-in service
// raises, at once, when GameCenterBinding's requests are answered.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each event fires inside the GameCenterBinding call that raises it, before that call returns; a
/// Host reset drops every subscriber, so listeners must subscribe again afterwards.
/// </summary>
public static class GameCenterManager {
    public static event Action playerAuthenticatedEvent;
    public static event Action<List<GameCenterPlayer>> playerDataLoadedEvent;
    public static event Action<List<GameCenterScore>> scoresLoadedEvent;
    public static event Action<List<GameCenterAchievement>> achievementsLoadedEvent;

    static GameCenterManager() {
        Host.resetting += () => {
            playerAuthenticatedEvent = null;
            playerDataLoadedEvent = null;
            scoresLoadedEvent = null;
            achievementsLoadedEvent = null;
        };
    }

    internal static void PlayerAuthenticated() {
        if (playerAuthenticatedEvent != null) playerAuthenticatedEvent();
    }

    internal static void PlayerDataLoaded(List<GameCenterPlayer> players) {
        if (playerDataLoadedEvent != null) playerDataLoadedEvent(players);
    }

    internal static void ScoresLoaded(List<GameCenterScore> scores) {
        if (scoresLoadedEvent != null) scoresLoadedEvent(scores);
    }

    internal static void AchievementsLoaded(List<GameCenterAchievement> achievements) {
        if (achievementsLoadedEvent != null) achievementsLoadedEvent(achievements);
    }
}
