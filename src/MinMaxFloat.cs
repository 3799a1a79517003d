using UnityEngine;

/// <summary>
/// A float range from min to max (min may be above max). A struct: a copy taken from a list must
/// be written back after changing it.
/// </summary>
[System.Serializable]
public struct MinMaxFloat {
	public float min;
	public float max;

	public MinMaxFloat(float min, float max) {
		this.min = min;
		this.max = max;
	}

	// A value in [min, max], new on each read
	public float random {
		get { return Random.Range(min, max); }
	}

	// Unclamped: t above 1 overshoots past max
	public float Lerp(float t) {
		return min + (max - min) * t;
	}

	// The inverse of Lerp: where value sits between min and max, unclamped
	public float Scale(float value) {
		return max == min ? 0 : (value - min) / (max - min);
	}
}
