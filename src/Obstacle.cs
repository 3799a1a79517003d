using UnityEngine;

/// <summary>
/// A prop tagged "Obstacle" that the rider can bounce off, smash through (with the sonic boom) or
/// crash into. Each outcome plays its sound and counts its stat; a smash also removes the prop
/// (it goes back to its item pool), and a bounce switches its collider off until it is placed
/// again, so that the rider thrown on over it is not met by it again. crashMessageId names the
/// game-over message of a crash.
/// </summary>
public class Obstacle : MonoBehaviour {

	public bool bounceable;
	public float bounceScale = 1;
	public bool smashable;
	public bool crashable = true;

	public string crashMessageId = "crash";

	public string bounceSound;
	public string smashSound;
	public string crashSound;

	public StatValue bounceStat;
	public StatValue smashStat;
	public StatValue crashStat;

	void OnEnable () {
		collider2D.enabled = true;
	}

	public void Bounce () {
		Singleton<AudioManager>.Instance.PlaySound(bounceSound, 1, transform);
		bounceStat.Add(1);
		collider2D.enabled = false;
	}

	public void Smash () {
		Singleton<AudioManager>.Instance.PlaySound(smashSound, transform.position);
		smashStat.Add(1);
		gameObject.SetActive(false);
	}

	public void Crash () {
		Singleton<AudioManager>.Instance.PlaySound(crashSound, 1, transform);
		crashStat.Add(1);
	}
}
