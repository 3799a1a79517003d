using UnityEngine;
using System.Collections.Generic;
using Memory;
using Options;

/// <summary>
/// Lays the hill out as a list of keypoints, going downhill to the right, from startPoint to
/// meshWidth (plus the items' spawn-ahead offset) past the camera's right edge, and drops the ones
/// more than meshWidth behind its left edge. MeshGenerator turns the list into the mesh and its
/// collider. The item points along the hill, and the chasm and pattern items of each keypoint, go
/// to ItemManager. The static queries read the list, so they also work in edit mode (where the
/// list is empty and nothing is found).
/// </summary>
public class TerrainManager : Singleton<TerrainManager> {

	/// <summary>
	/// One kind of terrain: the hill shapes and sizes it builds, and how often it breaks into a
	/// chasm or ice.
	/// </summary>
	[System.Serializable]
	public class TerrainZone {
		public string name = "Default";
		public bool enabled = true;
		// Empty means every HillShape
		public HillShape[] shapes = new HillShape[0];
		public MinMaxFloat hillWidth = new MinMaxFloat(20, 60);
		// How far each hill falls (a negative value rises)
		public MinMaxFloat hillDrop = new MinMaxFloat(4, 24);
		[Range(0, 1)]
		public float chasmChance = 0.15f;
		public MinMaxFloat chasmWidth = new MinMaxFloat(10, 20);
		public MinMaxFloat chasmDrop = new MinMaxFloat(1, 5);
		[Range(0, 1)]
		public float chasmRampChance = 0.5f;
		[Range(0, 1)]
		public float chasmWarningSignChance = 1;
		public float chasmWarningSignDistance = 15;
		[Range(0, 1)]
		public float iceChance = 0.1f;
		// Item patterns laid on a hill, one picked at random
		[Range(0, 1)]
		public float patternChance = 0.3f;
		public ItemPatternEmbed[] patterns = new ItemPatternEmbed[0];
	}

	/// <summary>
	/// The live keypoints, in order of x.
	/// </summary>
	public static KeypointList keypoints = new KeypointList();

	public Vector2 startPoint = new Vector2(-60, 0);
	// No chasm or ice before this distance from the start
	public float safeStartDistance = 150;
	// Terrain kept past each side of the view; popups fade out over the same distance
	public float meshWidth = 60;
	// Distance between automatic zone changes
	public MinMaxFloat zoneLength = new MinMaxFloat(500, 1000);

	public TerrainZone[] terrainZones = { new TerrainZone() };
	public CustomSequence[] customSequences = new CustomSequence[0];

	int currentZone;
	float nextZoneChange;
	Vector2 endPoint;
	float itemPointX;
	// Inserted sequences are kept up to here
	float keepUntil = float.MinValue;
	bool terrainChanged;
	List<Vector3> newItemPoints = new List<Vector3>();

	const float rayHeightOffset = 100;

	void Awake () {
		// The list and the ice zones are static, so a reloaded level starts them again.
		keypoints.list.Clear();
		IceZone.Clear();

		endPoint = startPoint;
		itemPointX = startPoint.x;
		nextZoneChange = startPoint.x + zoneLength.random;

		// The hill and its collider exist from the first frame; items follow from the first
		// Update, once every manager is set up.
		Generate(false);
	}

	void Update () {
		Generate(true);
	}

	void Generate (bool withItems) {
		Bounds view = Singleton<CameraScript>.Instance.cameraBounds;
		ItemManager items = Singleton<ItemManager>.Instance;

		float ahead = Mathf.Max(view.max.x, startPoint.x) + meshWidth;
		if (items != null) {
			ahead += items.maxSpawnAheadOffset;
		}

		// The hill runs a chasm clearance past the item points, so that a chasm just ahead of
		// them is known when they are checked against it
		while (endPoint.x < ahead + ChasmClearance(items)) {
			AddKeypoints(new Keypoint[] { NextKeypoint() });
		}

		if (withItems && items != null) {
			AddItemPoints(items, ahead);
			items.SpawnItemsBehindPoint(view.max.x);
		}

		// Drop what fell behind, always keeping the last keypoint
		float behind = view.min.x - meshWidth;
		int drop = 0;
		while (drop < keypoints.list.Count - 1 && keypoints.list[drop].endPoint.x < behind) {
			drop++;
		}
		if (drop > 0) {
			keypoints.list.RemoveRange(0, drop);
			IceZone.RemoveBefore(behind);
			terrainChanged = true;
		}

		Player player = Singleton<Player>.Instance;
		if (player != null) {
			IceZone.Track(player.transform.position.x);
		}

		if (terrainChanged) {
			terrainChanged = false;
			Singleton<MeshGenerator>.Instance.Build(keypoints.list);
		}
	}

	Keypoint NextKeypoint () {
		if (endPoint.x >= nextZoneChange) {
			PickRandomZone();
		}
		TerrainZone zone = terrainZones[currentZone];

		Keypoint k = new Keypoint();
		k.startPoint = endPoint;
		k.shape = RandomShape(zone);

		bool pastStart = endPoint.x >= startPoint.x + safeStartDistance;
		int last = keypoints.list.Count - 1;
		bool afterChasm = last >= 0 && keypoints.list[last].isChasm;

		// A chasm always has a hill on each side
		if (pastStart && !afterChasm && Random.value < zone.chasmChance) {
			k.isChasm = true;
			k.endPoint = endPoint + new Vector2(zone.chasmWidth.random, -zone.chasmDrop.random);
			k.chasmHasRamp = Random.value < zone.chasmRampChance;
			k.chasmHasWarningSign = Random.value < zone.chasmWarningSignChance;
			k.chasmWarningSignDistance = zone.chasmWarningSignDistance;
		} else {
			k.endPoint = endPoint + new Vector2(zone.hillWidth.random, -zone.hillDrop.random);

			if (pastStart && Random.value < zone.iceChance) {
				IceZone.Add(k.startPoint.x, k.endPoint.x);
			}
		}

		if (zone.patterns.Length > 0 && Random.value < zone.patternChance) {
			k.hasPatterns = true;
			k.itemPatterns = zone.patterns[Random.Range(0, zone.patterns.Length)];
		}

		return k;
	}

	HillShape RandomShape (TerrainZone zone) {
		if (zone.shapes.Length > 0) {
			return zone.shapes[Random.Range(0, zone.shapes.Length)];
		}
		System.Array shapes = System.Enum.GetValues(typeof(HillShape));
		return (HillShape)shapes.GetValue(Random.Range(0, shapes.Length));
	}

	void PickRandomZone () {
		List<int> enabledZones = new List<int>();
		for (int i = 0; i < terrainZones.Length; i++) {
			if (terrainZones[i].enabled) {
				enabledZones.Add(i);
			}
		}
		if (enabledZones.Count > 0) {
			currentZone = enabledZones[Random.Range(0, enabledZones.Count)];
		}
		nextZoneChange = endPoint.x + zoneLength.random;
	}

	void AddKeypoints (Keypoint[] added) {
		keypoints.list.AddRange(added);
		endPoint = added[added.Length - 1].endPoint;
		terrainChanged = true;

		ItemManager items = Singleton<ItemManager>.Instance;
		if (items != null) {
			items.InsertItemPatternsFromKeypoints(ref added);
		}
	}

	/// <summary>
	/// One item point every itemSpacing up to x; the chasm items are placed when the points reach
	/// the chasm.
	/// </summary>
	void AddItemPoints (ItemManager items, float x) {
		float fromX = itemPointX;
		newItemPoints.Clear();
		while (itemPointX <= x && itemPointX <= endPoint.x) {
			newItemPoints.Add(new Vector3(itemPointX, GetTerrainHeight(itemPointX), 0));
			itemPointX += items.itemSpacing;
		}
		if (newItemPoints.Count == 0) {
			return;
		}

		// A chasm is reached by the first point at or past its start; its keypoint may have been
		// added after the last point went past the hill's end, where the chasm starts.
		for (int i = 0; i < keypoints.list.Count; i++) {
			Keypoint k = keypoints.list[i];
			if (k.isChasm && k.start > fromX - items.itemSpacing && k.start <= itemPointX - items.itemSpacing) {
				items.PlaceChasmItems(k);
			}
		}

		items.ProcessItemPointList(ref newItemPoints);
	}

	// The widest clearance any item keeps from a chasm
	float ChasmClearance (ItemManager items) {
		float clearance = 0;
		for (int i = 0; items != null && i < items.terrainItems.Length; i++) {
			clearance = Mathf.Max(clearance, items.terrainItems[i].chasmClearance);
		}
		return clearance;
	}

	/// <summary>
	/// Removes the keypoints that no item point has reached yet (and that are not part of an
	/// inserted sequence), with their ice and queued items, so that new terrain can follow on.
	/// </summary>
	void CutUnusedTerrain () {
		float from = Mathf.Max(itemPointX + ChasmClearance(Singleton<ItemManager>.Instance), keepUntil);
		int cut = keypoints.list.FindIndex(k => k.start >= from);
		if (cut < 0) {
			return;
		}
		float cutX = keypoints.list[cut].start;
		endPoint = keypoints.list[cut].startPoint;
		keypoints.list.RemoveRange(cut, keypoints.list.Count - cut);
		IceZone.RemoveAfter(cutX);
		terrainChanged = true;

		ItemManager items = Singleton<ItemManager>.Instance;
		if (items != null) {
			items.ClearSpawnListAfterPoint(cutX);
		}
	}

	public void InsertCustomSequence (CustomSequence sequence) {
		CutUnusedTerrain();
		if (sequence.keypoints.Length == 0) {
			return;
		}

		Vector2 offset = endPoint - sequence.keypoints[0].startPoint;
		Keypoint[] added = new Keypoint[sequence.keypoints.Length];
		for (int i = 0; i < added.Length; i++) {
			added[i] = sequence.keypoints[i];
			added[i].startPoint += offset;
			added[i].endPoint += offset;
		}
		AddKeypoints(added);
		keepUntil = endPoint.x;
	}

	public void ChangeTerrainZone (int index) {
		CutUnusedTerrain();
		currentZone = index;
		nextZoneChange = endPoint.x + zoneLength.random;
	}

	// Static queries
	// --------------

	/// <summary>
	/// The index of the keypoint covering x, or -1.
	/// </summary>
	public static int InKeypoint (float x) {
		List<Keypoint> list = keypoints.list;
		int lo = 0;
		int hi = list.Count - 1;
		while (lo <= hi) {
			int mid = (lo + hi) / 2;
			if (x < list[mid].startPoint.x) {
				hi = mid - 1;
			} else if (x >= list[mid].endPoint.x) {
				lo = mid + 1;
			} else {
				return mid;
			}
		}
		return -1;
	}

	/// <summary>
	/// The keypoint covering x; a zero-width keypoint when there is none.
	/// </summary>
	public static Keypoint GetKeypoint (float x) {
		int i = InKeypoint(x);
		return (i >= 0) ? keypoints.list[i] : new Keypoint();
	}

	/// <summary>
	/// The hill's surface height at x (over a chasm, the line the hill would have followed); NaN
	/// where there is no terrain.
	/// </summary>
	public static float GetTerrainHeight (float x) {
		int i = InKeypoint(x);
		return (i >= 0) ? keypoints.list[i].HeightAt(x) : float.NaN;
	}

	public static bool InChasm (float x, float clearance) {
		List<Keypoint> list = keypoints.list;
		for (int i = 0; i < list.Count; i++) {
			if (list[i].isChasm && x >= list[i].startPoint.x - clearance && x <= list[i].endPoint.x + clearance) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The ground straight below p, worked out from the keypoints: the hill surface, or the chasm
	/// floor meshHeight below it. height is how far p is above it.
	/// </summary>
	public static TerrainInfo GetTerrainBelow (Vector2 p) {
		TerrainInfo info = new TerrainInfo();
		int i = InKeypoint(p.x);
		if (i < 0) {
			return info;
		}
		Keypoint k = keypoints.list[i];
		MeshGenerator mesh = Singleton<MeshGenerator>.Instance;

		float y;
		Vector2 direction;
		if (k.isChasm) {
			// The floor runs straight from below one edge to below the other
			y = Mathf.Lerp(k.startPoint.y, k.endPoint.y, (p.x - k.start) / k.width) - mesh.meshHeight;
			direction = k.endPoint - k.startPoint;
		} else {
			y = k.HeightAt(p.x);
			// The slope is sampled over 0.02 units inside the keypoint
			float sampleX = Mathf.Clamp(p.x - 0.01f, k.start, k.endPoint.x - 0.02f);
			direction = new Vector2(0.02f, k.HeightAt(sampleX + 0.02f) - k.HeightAt(sampleX));
		}
		direction.Normalize();

		info.found = true;
		info.position = new Vector2(p.x, y);
		info.direction = direction;
		// The normal is the direction turned 90 degrees anticlockwise
		info.normal = new Vector2(-direction.y, direction.x);
		info.angle = Utilities.GetAngleFromVector(direction);
		info.height = p.y - y;
		info.obj = mesh.gameObject;
		return info;
	}

	/// <summary>
	/// The ground below p found by a ray against the terrain's collider layer, cast from
	/// rayHeightOffset above p so that ground a little above p is found too.
	/// </summary>
	public static TerrainInfo GetTerrainBelowRay (Vector2 p) {
		TerrainInfo info = new TerrainInfo();
		int mask = 1 << Singleton<MeshGenerator>.Instance.gameObject.layer;

		RaycastHit2D hit = Physics2D.Raycast(p + Vector2.up * rayHeightOffset, -Vector2.up, Mathf.Infinity, mask);
		if (hit.collider == null) {
			return info;
		}

		info.found = true;
		info.position = hit.point;
		info.normal = hit.normal;
		info.direction = Vector3.Cross(hit.normal, Vector3.forward);
		info.angle = Utilities.GetAngleFromVector(info.direction);
		info.height = p.y - hit.point.y;
		info.obj = hit.collider.gameObject;
		return info;
	}
}
