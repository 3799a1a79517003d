using UnityEngine;

// The markers on the hill: the profile's best distance and the Game Center friends' distances, each
// a post with its name and (for a friend) the friend's picture.
public static partial class GameScene {

	static void Markers() {
		GameObject marker = Obj("Marker", prefabs.transform);
		Label("Marker Name", marker.transform, "");
		Label("Marker Distance", marker.transform, "");
		Obj("Marker Picture", marker.transform).AddComponent<UITexture>();
		Manager<WaypointManager>().waypointPrefab = marker;
	}
}
