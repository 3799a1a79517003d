// Stand-in for Prime31's GameCenterLeaderboardTimeScope (iOS Game Center plug-in): the span of scores asked for.
public enum GameCenterLeaderboardTimeScope {
    AllTime
}
