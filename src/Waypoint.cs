using UnityEngine;

/// <summary>
/// A marker on the course at a distance (world x), made from WaypointManager.waypointPrefab: its
/// first label shows the text, a second the distance, and its textures the image (hidden when
/// there is none). It sits on the terrain when the terrain there exists, else at the prefab's height.
/// </summary>
public class Waypoint {

	GameObject obj;

	public Waypoint(string label, int distance, Texture2D image) {
		GameObject prefab = Singleton<WaypointManager>.Instance.waypointPrefab;
		Vector3 position = prefab.transform.position;
		position.x = distance;
		if (TerrainManager.InKeypoint(distance) != -1) {
			position.y = TerrainManager.GetTerrainHeight(distance);
		}
		obj = Object.Instantiate(prefab, position, prefab.transform.rotation) as GameObject;
		obj.name = "Waypoint " + label;

		UILabel[] labels = obj.GetComponentsInChildren<UILabel>(true);
		labels[0].text = label;
		if (labels.Length > 1) {
			labels[1].text = distance + " m";
		}
		UITexture[] textures = obj.GetComponentsInChildren<UITexture>(true);
		for (int i = 0; i < textures.Length; i++) {
			textures[i].mainTexture = image;
			textures[i].gameObject.SetActive(image != null);
		}
	}

	// Safe to call more than once.
	public void Destroy() {
		if (obj != null) {
			Object.Destroy(obj);
			obj = null;
		}
	}
}
