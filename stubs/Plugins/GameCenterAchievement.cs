// Stand-in for Prime31's GameCenterAchievement (iOS Game Center plug-in): an achievement's progress.
public class GameCenterAchievement {
    public string identifier;
    public float percentComplete;
}
