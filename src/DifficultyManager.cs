using UnityEngine;

/// <summary>
/// Tightens obstacle spacing with distance: from obstacleSpacingStart at the start to
/// obstacleSpacingEnd at distanceRange and beyond. The current spacing (in terrain points) is
/// given to every obstacle item.
/// </summary>
public class DifficultyManager : Singleton<DifficultyManager> {

	public MinMaxFloat obstacleSpacingStart = new MinMaxFloat(20, 40);
	public MinMaxFloat obstacleSpacingEnd = new MinMaxFloat(5, 10);
	public int distanceRange = 10000;

	public MinMaxFloat currentObstacleSpacing {
		get {
			// The player's distance as a fraction of distanceRange.
			float t = Mathf.Clamp01(Singleton<Player>.Instance.thisTrans.position.x / distanceRange);
			return new MinMaxFloat(Mathf.Lerp(obstacleSpacingStart.min, obstacleSpacingEnd.min, t), Mathf.Lerp(obstacleSpacingStart.max, obstacleSpacingEnd.max, t));
		}
	}

	void Update() {
		MinMaxFloat spacing = currentObstacleSpacing;
		int min = (int)Mathf.Round(spacing.min);
		int max = (int)Mathf.Round(spacing.max);

		SetSpacing(Singleton<ItemManager>.Instance.terrainItems, min, max);
		ItemZone[] zones = Singleton<ItemZoneManager>.Instance.itemZones;
		for (int i = 0; i < zones.Length; i++) {
			SetSpacing(zones[i].zoneItems, min, max);
		}
	}

	void SetSpacing(Item[] items, int min, int max) {
		for (int i = 0; i < items.Length; i++) {
			if (items[i].isObstacle) {
				items[i].useSpacing.min = min;
				items[i].useSpacing.range = max - min;
			}
		}
	}
}
