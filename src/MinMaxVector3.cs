using UnityEngine;

/// <summary>
/// A Vector3 range from min to max; random picks each axis on its own.
/// </summary>
[System.Serializable]
public class MinMaxVector3 {
	public Vector3 min;
	public Vector3 max;

	public MinMaxVector3() {
	}

	public MinMaxVector3(Vector3 min, Vector3 max) {
		this.min = min;
		this.max = max;
	}

	public Vector3 random {
		get {
			return new Vector3(Random.Range(min.x, max.x), Random.Range(min.y, max.y), Random.Range(min.z, max.z));
		}
	}
}
