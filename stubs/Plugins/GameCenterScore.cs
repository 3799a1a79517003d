// Stand-in for Prime31's GameCenterScore (iOS Game Center plug-in): one player's score on a leaderboard.
public class GameCenterScore {
    public string playerId;
    public string alias;
    public long value;
}
