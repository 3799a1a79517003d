using UnityEngine;

/// <summary>
/// One kind of placeable item: the designer's rules for placing it along the terrain (spacing,
/// chains, exclusions, slopes, chasms), its prefabs and placements, and the counters that
/// ItemManager runs while placing it. A class, since ItemManager updates the counters through
/// references.
/// </summary>
[System.Serializable]
public class Item {

	// Picks one entry of ItemManager.terrainItems, and one of its prefabs (-1 for a random one).
	[System.Serializable]
	public class Selector {
		public int index;
		public int prefab = -1;
	}

	// A random offset and tilt (Euler angles) given to each placed instance.
	[System.Serializable]
	public class Placement {
		public MinMaxVector3 position = new MinMaxVector3();
		public MinMaxVector3 rotation = new MinMaxVector3();
	}

	public enum RotateType {
		UsePlacementRotation,
		ControlsOwnRotation
	}

	[System.Serializable]
	public class PrefabEntry {
		public GameObject prefab;
	}

	// Items (a bit mask over terrainItems) kept off the points around a placed item.
	[System.Serializable]
	public class ExcludeEntry {
		public int pointsBefore;
		public int pointsAfter;
		[ItemMask]
		public int items;
	}

	public bool enabled = true;
	public bool autoSpawn = true;

	[Header("Conditions")]
	public float startClearance;
	public bool useTimeRange;
	public MinMaxFloat timeRange = new MinMaxFloat(0, 360);
	public float maxInclineAngle = 90;
	public float chasmClearance;
	public bool isObstacle;

	[Header("Spacing, in points")]
	public MinRangeInt useSpacing;
	public MinRangeInt chainSpacing;
	public MinRangeInt chainLength;
	public bool resetChainIfBroken;
	public bool countersAlwaysActive;
	public ExcludeEntry[] itemsToExclude = new ExcludeEntry[0];

	[Header("Spawning")]
	public float spawnAheadOffset;
	public RotateType rotateType;
	public bool dontAutoHide;
	public PrefabEntry[] prefabs = new PrefabEntry[0];
	public Placement[] placements = new Placement[0];

	// Run-time counters and pools
	[System.NonSerialized] public int spacingCounter;
	[System.NonSerialized] public int chainCounter;
	[System.NonSerialized] public int chainSpacingCounter;
	[System.NonSerialized] public int orphanCounter;
	[System.NonSerialized] public ItemPoolManager.ItemPool[] pools;

	static readonly Placement noPlacement = new Placement();

	public int randomPrefabIndex {
		get { return Random.Range(0, prefabs.Length); }
	}

	/// <summary>
	/// With one placement per prefab, the prefab's own placement; otherwise a random one of the
	/// item's placements (none gives no offset and no tilt).
	/// </summary>
	public Placement GetRandomPlacement(int prefabIndex) {
		if (placements.Length == 0) {
			return noPlacement;
		}
		if (placements.Length == prefabs.Length && prefabIndex >= 0 && prefabIndex < placements.Length) {
			return placements[prefabIndex];
		}
		return placements[Random.Range(0, placements.Length)];
	}
}
