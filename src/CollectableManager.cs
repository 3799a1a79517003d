using UnityEngine;

/// <summary>
/// Spins itself every frame; every visible pickup copies this rotation, so they all turn in step.
/// It owns the timed power-ups and starts one by name when a pickup is collected.
/// </summary>
public class CollectableManager : Singleton<CollectableManager> {

	// [0] must be the CoinMagnetEffect (Collectable registers its coins there).
	public TimedPowerUp[] timedPowerUps;

	public Vector3 spinAxis = Vector3.up;
	public float spinSpeed = 180;

	float spinAngle;

	void Update() {
		spinAngle = (spinAngle + spinSpeed * Time.deltaTime) % 360;
		transform.localRotation = Quaternion.AngleAxis(spinAngle, spinAxis);
	}

	public void PowerUp(string name) {
		for (int i = 0; i < timedPowerUps.Length; i++) {
			if (timedPowerUps[i].powerupName == name) {
				timedPowerUps[i].StartTimer();
			}
		}
	}
}
