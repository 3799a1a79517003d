using UnityEngine;

/// <summary>
/// A float range given as min plus range (range may be negative). Built with the leading bool,
/// Lerp clamps t to 0..1.
/// </summary>
[System.Serializable]
public struct MinRangeFloat {
	public float min;
	public float range;
	public bool clamp;

	public MinRangeFloat(float min, float range) {
		this.min = min;
		this.range = range;
		clamp = false;
	}

	public MinRangeFloat(bool clamp, float min, float range) {
		this.min = min;
		this.range = range;
		this.clamp = clamp;
	}

	// A value from min to min + range, new on each read
	public float random {
		get { return min + range * Random.value; }
	}

	public float Lerp(float t) {
		if (clamp) {
			t = Mathf.Clamp01(t);
		}
		return min + range * t;
	}
}
