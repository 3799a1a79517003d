using UnityEngine;

/// <summary>
/// Keeps this object (the background) at the same offset from the target, the main camera unless
/// set.
/// </summary>
public class Follow : MonoBehaviour {

	public Transform target;

	Vector3 offset;

	void Start() {
		if (target == null) {
			target = Camera.main.transform;
		}
		offset = transform.position - target.position;
	}

	void LateUpdate() {
		transform.position = target.position + offset;
	}
}
