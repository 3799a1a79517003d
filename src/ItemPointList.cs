using UnityEngine;

public struct ItemPoint {
	public float x;
	public float y;
	[ItemMask]
	public int include;
	[ItemMask]
	public int exclude;
	public int zoneIndex;

	public Vector2 position { get { return new Vector2(x, y); } }
}

[System.Serializable]
public class ItemPointList {

	private int lastGeneratedIndex = -1;
	private int lastMaskedIndex = -1;
	public int lastSpawnedIndex = -1;
	public int lastCleanedIndex = -1;
		
	/// <summary>
	/// There are 1000 fixed slots. Set ignores any index past the end, so points beyond that are
	/// dropped without notice.
	/// </summary>
	public ItemPoint[] list = new ItemPoint[1000];

	/// <summary>
	/// Length is one past the highest index that has been Set. Excludes written past it are counted
	/// by lastMaskedIndex instead.
	/// </summary>
	public int Length { get { return lastGeneratedIndex + 1; } }

	public void Set (int i, Vector3 position, int include, int exclude, int zoneIndex) {
		if (i >= 0 && i < list.Length) {
			lastGeneratedIndex = Mathf.Max(lastGeneratedIndex, i);
			lastMaskedIndex = Mathf.Max(lastMaskedIndex, i);
			
			list[i].x = position.x;
			list[i].y = position.y;
			list[i].include = include;
			list[i].exclude = exclude;
			list[i].zoneIndex = zoneIndex;
		}
	}

	public void AddExclude (int i, int exclude) {
		if (i < 0 || i >= list.Length) {
			OutOfRangeError(i);
			return;
		}

		lastMaskedIndex = Mathf.Max(lastMaskedIndex, i);

		// An exclusion also clears that bit from the include mask, so an item that was already
		// chosen can still be removed.
		list[i].exclude = list[i].exclude | exclude;
		list[i].include = list[i].include & ~exclude;
	}

	public void ResetPoint (int i) {
		if (i < 0 || i >= list.Length) {
			OutOfRangeError(i);
			return;
		}

		list[i].x = 0;
		list[i].y = 0;
		list[i].include = 0;
		list[i].exclude = 0;
		list[i].zoneIndex = 0;
	}

	// Removes orphans from the list: consecutive rows of the item that
	// are shorter than orphanMin
	public void CleanUpOrphans (int startIndex, int itemIndex, int orphanMin) {
		
		if (startIndex < 0) {
			startIndex = 0;
		}
		
		int itemFlag = 1 << itemIndex;
		Item item = ItemManager.Instance.terrainItems[itemIndex];
		
		// Scan through the list of active points, ignoring any points that
		// have already been removed (part of an identified orphan row)
		for (int i = startIndex ; i <= lastGeneratedIndex ; i++) {
			
			lastCleanedIndex = i;
			
			int include = list[i].include;
			
			// If there is an item here, count it as being a potentially orphaned point
			if ((itemFlag & include) > 0) {
				// orphanCounter lives on the item, so a run can carry over from one call to the
				// next.
				item.orphanCounter++;
				
				// If there is no item here, and we have an count of orphans, then we
				// remove all the orphans if their count is smaller than the orphan min number
			} else if (item.orphanCounter > 0 && item.orphanCounter < orphanMin) {
				for (int j = 1 ; j <= item.orphanCounter ; j++) {
					// Only runs that are closed by an empty point are cleaned. A run that reaches
					// the last generated point waits for the next call.
					AddExclude (i-j, itemFlag);
				}
				item.orphanCounter = 0;
				
				// Otherwitse move on
			} else {
				item.orphanCounter = 0;
			}
		}
	}

	public void ResetToIndex (int newStartIndex) {
		
		if (newStartIndex < 0 || newStartIndex >= list.Length) {
			OutOfRangeError(newStartIndex);
			return;
		}
		
		// Moving down includes the masked slots beyond Length, so exclusions pushed ahead to
		// future points are kept.
		if (newStartIndex > 0 && lastMaskedIndex > 0) {
			
			// Move points up to new start
			for (int i = 0, iLen = lastMaskedIndex - newStartIndex ; i <= iLen ; i++) {
				
				list[i] = list[newStartIndex+i];
			}
			
			lastMaskedIndex = lastMaskedIndex - newStartIndex;
			lastGeneratedIndex = lastGeneratedIndex - newStartIndex;
			lastSpawnedIndex = lastSpawnedIndex - newStartIndex;
			lastCleanedIndex = lastCleanedIndex - newStartIndex;
			
			// Clean up trails
			for (int i = lastMaskedIndex+1 ; i < list.Length ; i++) {
				ResetPoint(i);
			}
		}
	}

	void OutOfRangeError (int i) {
	}
}
