using UnityEngine;

/// <summary>
/// One queued placement: which item (and zone and prefab) goes where. ItemManager spawns it once
/// the camera comes within the item's spawnAheadOffset.
/// </summary>
public class ItemToSpawn {
	public int zoneIndex;
	public int itemIndex;
	public int prefabIndex;
	public Vector3 position;
	public Quaternion rotation;
	// Set for pattern items whose exclusions must keep later points clear.
	public bool patternHasExcludes;

	public ItemToSpawn(int zoneIndex, int itemIndex, int prefabIndex, Vector3 position, Quaternion rotation, bool patternHasExcludes) {
		this.zoneIndex = zoneIndex;
		this.itemIndex = itemIndex;
		this.prefabIndex = prefabIndex;
		this.position = position;
		this.rotation = rotation;
		this.patternHasExcludes = patternHasExcludes;
	}

	// The default item set (zone -1), the item's first prefab, facing along +x as other items do.
	public ItemToSpawn(int itemIndex, Vector3 position)
		: this(-1, itemIndex, 0, position, Quaternion.LookRotation(Vector3.right), false) {
	}
}
