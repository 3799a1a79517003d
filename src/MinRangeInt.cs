using UnityEngine;

/// <summary>
/// A whole-number range given as min plus range, both ends included.
/// </summary>
[System.Serializable]
public struct MinRangeInt {
	public int min;
	public int range;

	public MinRangeInt(int min, int range) {
		this.min = min;
		this.range = range;
	}

	// A value from min to min + range, new on each read
	public int random {
		get { return Random.Range(min, min + range + 1); }
	}
}
