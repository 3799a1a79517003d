using UnityEngine;

/// <summary>
/// A flock that remembers where the scene put it; sent home, it flies back there at flySpeed.
/// </summary>
public class Birds : MonoBehaviour {

	public float flySpeed = 10;

	Vector3 home;
	bool flyingHome;

	void Awake() {
		home = transform.position;
	}

	public void FlyHome() {
		flyingHome = true;
	}

	void Update() {
		if (flyingHome) {
			transform.position = Vector3.MoveTowards(transform.position, home, flySpeed * Time.deltaTime);
			flyingHome = transform.position != home;
		}
	}
}
