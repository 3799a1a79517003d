using UnityEngine;

/// <summary>
/// A Vector2 range from min to max, for GUI animation positions, offsets and scales.
/// </summary>
[System.Serializable]
public struct MinMaxVector2 {
	public Vector2 min;
	public Vector2 max;

	public MinMaxVector2(Vector2 min, Vector2 max) {
		this.min = min;
		this.max = max;
	}

	// Unclamped, so eases that overshoot carry past max
	public Vector2 Lerp(float t) {
		return min + (max - min) * t;
	}
}
