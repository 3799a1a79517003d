using UnityEngine;

/// <summary>
/// A flock that remembers where it was put (each time it is enabled); sent home, it flies back
/// there at flySpeed. The rider passing through it spooks it: it flies off along flyAwayDirection
/// and counts spookStat.
/// </summary>
public class Birds : MonoBehaviour {

	public float flySpeed = 10;
	public Vector3 flyAwayDirection = new Vector3(1, 2, 0);
	public StatValue spookStat;

	Vector3 home;
	bool flyingHome;
	bool flyingAway;

	void OnEnable() {
		home = transform.position;
		flyingAway = false;
	}

	public void FlyHome() {
		flyingHome = true;
		flyingAway = false;
	}

	void OnTriggerEnter2D(Collider2D col) {
		if (!flyingAway && col.tag == "Player") {
			flyingAway = true;
			flyingHome = false;
			spookStat.Add(1);
		}
	}

	void Update() {
		if (flyingHome) {
			transform.position = Vector3.MoveTowards(transform.position, home, flySpeed * Time.deltaTime);
			flyingHome = transform.position != home;
		} else if (flyingAway) {
			transform.position += flyAwayDirection.normalized * flySpeed * Time.deltaTime;
		}
	}
}
