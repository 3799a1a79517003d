using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the quality presets and the live graphics settings and applies them: frame rate,
/// anti-aliasing, texture resolution, light flares, player trail particles and the sprite shadows
/// (every SpriteShadowFlat registers in shadowScripts and is switched on or off here).
/// </summary>
public class GraphicsManager : Singleton<GraphicsManager> {

	public enum ResolutionMode {
		SD,
		HD,
		UD,
	}

	[System.Serializable]
	public class Settings {
		public bool enableLightFlares = true;
		public bool enableShadows = true;
		public int framerate = 60;
		public bool terrainUseSharedMaterial;
		public int playerTrailParticles = 100;
		public int antiAliasing = 1;
		public ResolutionMode textureResolution = ResolutionMode.HD;

		public Settings Copy() {
			return (Settings)MemberwiseClone();
		}
	}

	[System.Serializable]
	public class Level {
		public string description;
		public Settings settings = new Settings();
	}

	public Level[] graphicsLevels = new Level[0];
	public int defaultLevel;
	public Settings currentGraphicsSettings = new Settings();
	public List<SpriteShadowFlat> shadowScripts = new List<SpriteShadowFlat>();

	[HideInInspector] public string deviceString;

	void Awake() {
		deviceString = SystemInfo.deviceModel;
		if (defaultLevel >= 0 && defaultLevel < graphicsLevels.Length) {
			currentGraphicsSettings = graphicsLevels[defaultLevel].settings.Copy();
		}
	}

	void Start() {
		PropagateGraphicsSettings();
	}

	/// <summary>
	/// Takes a copy of the preset, so editing the live settings leaves the preset as it was.
	/// </summary>
	public void SetGraphicsLevel(Level level) {
		currentGraphicsSettings = level.settings.Copy();
		PropagateGraphicsSettings();
	}

	public void SetTextureResolution(ResolutionMode mode) {
		currentGraphicsSettings.textureResolution = mode;
		// UD is full size; each step down halves the textures.
		QualitySettings.masterTextureLimit = (int)ResolutionMode.UD - (int)mode;
	}

	public void PropagateGraphicsSettings() {
		Application.targetFrameRate = currentGraphicsSettings.framerate;
		QualitySettings.antiAliasing = currentGraphicsSettings.antiAliasing;
		SetTextureResolution(currentGraphicsSettings.textureResolution);

		Object[] flares = FindObjectsOfType(typeof(FlareFlicker));
		for (int i = 0; i < flares.Length; i++) {
			FlareFlicker flare = (FlareFlicker)flares[i];
			if (flare.thisFlare != null) flare.thisFlare.gameObject.SetActive(currentGraphicsSettings.enableLightFlares);
		}

		Object[] particles = FindObjectsOfType(typeof(PlayerParticles));
		for (int i = 0; i < particles.Length; i++) {
			PlayerParticles.ParticleTrail[] trails = ((PlayerParticles)particles[i]).trails;
			for (int t = 0; t < trails.Length; t++) {
				if (trails[t].particleSystem != null) trails[t].particleSystem.maxParticles = currentGraphicsSettings.playerTrailParticles;
			}
		}

		SwitchShadows();
	}

	/// <summary>
	/// A switched-off shadow script hides its shadow (its OnDisable) and makes none; switched on,
	/// it makes or shows it again in its next Update.
	/// </summary>
	void SwitchShadows() {
		for (int i = 0; i < shadowScripts.Count; i++) {
			shadowScripts[i].enabled = currentGraphicsSettings.enableShadows;
		}
	}

	// Shadow scripts made during a frame's updates (pooled items) are switched at its end, before
	// their first Update.
	void LateUpdate() {
		SwitchShadows();
	}
}
