// Stand-in for Prime31's GameCenterPlayer (iOS Game Center plug-in): a player's record.
using UnityEngine;

public class GameCenterPlayer {
    public string playerId;
    public string displayName;
    public bool hasProfilePhoto;
    public Texture2D profilePhoto;
}
