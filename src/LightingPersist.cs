using UnityEngine;

/// <summary>
/// Keeps the clock and weather across a level reload (a new run reloads the level). LightingManager
/// writes these in its OnDestroy and reads them back in Init once init is set. The first one made
/// survives the reload; the copy the reloaded scene brings removes itself.
/// </summary>
public class LightingPersist : Singleton<LightingPersist> {

	public bool init;
	public float currentTime;
	public float clockSpeed;
	public float[] weatherStrengths;
	public float weatherTimer;
	public float nextWeatherTime;
	public int currentWeatherIndex;
	public int previousWeatherIndex;
	public float currentWeatherStrength;
	public bool autoWeather;

	void Awake() {
		if (Singleton<LightingPersist>.Instance != null && Singleton<LightingPersist>.Instance != this) {
			Destroy(gameObject);
			return;
		}
		Singleton<LightingPersist>.Instance = this;
		DontDestroyOnLoad(gameObject);
	}
}
