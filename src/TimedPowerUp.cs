using UnityEngine;

/// <summary>
/// A power-up that lasts for a time: StartTimer runs it for timerLength seconds (longer with each
/// upgrade level) and StopTimer ends it, also when the time runs out. An invincibility power-up
/// makes the player invincible while it runs, and a power-up with a colour slot tints the player.
/// </summary>
public class TimedPowerUp : MonoBehaviour {

	// The name that pickups pass to CollectableManager.PowerUp.
	public string powerupName;
	public bool invincibility;

	public float baseTime = 10;
	public float timePerLevel = 2;

	// The glow it gives the rider while it runs, in its PlayerColor slot (below 0: none).
	public int colorSlot = -1;
	public Color color;

	[HideInInspector] public bool isActive;
	float timeLeft;
	PlayerColor.ColorRequest colorRequest;

	// The upgrade level bought in the shop; the hover (invincibility) level unless overridden.
	public virtual int currentTimerLevel {
		get { return Singleton<StatsManager>.Instance.statsProfile.hoverTimerLevel; }
	}

	float timerLength {
		get { return baseTime + timePerLevel * currentTimerLevel; }
	}

	public virtual void Start() {
		isActive = false;
		timeLeft = 0;
		if (colorSlot >= 0) {
			colorRequest = Singleton<PlayerColor>.Instance.MakeRequest(gameObject, colorSlot);
			if (colorRequest != null) {
				colorRequest.color = color;
			}
		}
	}

	// A new level starts with the power-up off.
	public virtual void OnLevelWasLoaded() {
		isActive = false;
		timeLeft = 0;
	}

	public virtual void Update() {
		if (isActive) {
			timeLeft -= Time.deltaTime;
			if (timeLeft <= 0) {
				StopTimer();
			}
		}
	}

	// Starting again while active restarts the full time.
	public virtual void StartTimer() {
		timeLeft = timerLength;
		isActive = true;
		if (colorRequest != null) {
			colorRequest.scale = 1;
		}
		if (invincibility) {
			Singleton<Player>.Instance.invincible = true;
		}
	}

	public virtual void StopTimer() {
		timeLeft = 0;
		isActive = false;
		if (colorRequest != null) {
			colorRequest.scale = 0;
		}
		if (invincibility) {
			Singleton<Player>.Instance.invincible = false;
		}
	}
}
