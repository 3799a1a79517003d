/*
 * Drives a day/night and weather lighting cycle on a 0–360 clock. Update advances the clock, runs
 * automatic weather changes and lightning, and calls CalculateLighting when the time or the total
 * weather strength changes. CalculateLighting blends each weather system's time-keyed light
 * schemes into currentScheme, then pushes it out through SetLightingSmooth every call and
 * SetLightingStepped only on forced or changed updates. Clock and weather state are copied to
 * LightingPersist in OnDestroy and read back in Init, so they carry over when this object is
 * rebuilt.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;

[ExecuteInEditMode]
public class LightingManager : Singleton<LightingManager>
{
	public enum Hemisphere
	{
		Northern = 0,
		Southern = 1,
	}

	[Header("Time / Rotation")]
	public Hemisphere hemisphere;
	/// <summary>
	/// Clock position in degrees; Update wraps it back into 0–360, but it can sit just past either
	/// end for one frame.
	/// </summary>
	[Range(-0.1f, 360.1f)]
	public float currentTime;
	/// <summary>
	/// Clock value at the last recalculation, compared in Update and CalculateLighting to spot
	/// clock movement and jumps.
	/// </summary>
	private float previousTime;
	/// <summary>
	/// Update multiplies this by 1/240 per second, so 200 advances 0.833 degrees per second and a
	/// full cycle takes 432 seconds.
	/// </summary>
	[Range(-10000.0f, 10000.0f)]
	public float clockSpeed = 0.5f;
	/// <summary>
	/// Scaled by 200/clockSpeed to space shadow updates, so faster clocks refresh shadows more
	/// often.
	/// </summary>
	public float updateInterval;
	private float updateTimer;

	[Header("Weather")]
	public bool autoWeather = true;
	public MinRangeFloat weatherInterval;
	public MinRangeFloat weatherIntensity;
	public float weatherTimer;
	public float nextWeatherTime;
	/// <summary>
	/// Zero means clear; the automatic cycle alternates between zero and a non-zero index.
	/// </summary>
	public int currentWeatherIndex;
	public int previousWeatherIndex;
	public float currentWeatherStrength;
	public float weatherLerpSpeed = 0.05f;
	/// <summary>
	/// Entry 0 is the base scheme set, whose strength Update keeps at one minus the strongest other
	/// entry; entries from 1 up are overlays.
	/// </summary>
	[ArrayAttribute(ArrayOption.DefaultDrawer)]
	public WeatherSystem[] weatherSystems = new WeatherSystem[0];

	[Header("Lightning")]
	public GameObject lightningObject;
	public LightningBolt lightningScript;
	public bool lightningStrike;
	public float lightningStrength;
	private float currentLightningStrength;
	public MinRangeFloat lightningActiveDuration;
	public MinRangeFloat lightningWaitDuration;
	public MinRangeInt lightningCluster;
	/// <summary>
	/// Counts down while a strike is showing; lightningWaitTimer counts down between strikes.
	/// </summary>
	private float lightningActiveTimer;
	private float lightningWaitTimer;
	private bool previousLightningStrike;
	public bool lightningFadeOutEffect;

	[Header("Global Light Position")]
	public float sunSetRiseDuration;
	[Time]
	public float sunriseTime;
	[Time]
	public float sunsetTime;
	public float sunHeight;
	public float moonHeight;
	[Range(0.0f, 360.0f)]
	public float moonPhase;

	[Header("Ambient Sound")]
	public float dayTransitionDuration;
	[Time]
	public float dayStartTime;
	[Time]
	public float dayEndTime;
	[Range(0.0f, 1.0f)]
	public float ambientVolume;

	[Header("Rainbow")]
	public AnimationCurve rainbowStrengthCurve;

	[System.Serializable]
	public class GlobalLightPosition
	{
		public string name;
		public float position;
		public float startTime;
		public float endTime;
	}
	[ArrayAttribute(ArrayOption.DefaultDrawer)]
	public GlobalLightPosition[] globalLightPositions;

	[System.Serializable]
	public class Components
	{
		public Transform skyRotate;
		public Transform globalLightTrans;
		public Transform moonTrans;
		public Transform camTrans;
		public Transform thisTrans;
		public VertexColorGlobal skyPlaneScript;
		public VertexColorGlobal sunShapeScript;
		public VertexColorGlobal sunFlareScript;
		public VertexColorGlobal sunGlowScript;
		public VertexColorGlobal moonShapeScript;
		public VertexColorGlobal moonFlareScript;
		public Light globalLight;
		public Material flareMaterial;
		public Material starMaterial;
		public Camera mainCam;
		public List<VertexColorGlobal> cloudScripts;
		public Material[] buildingMaterials;
		public List<GameObject> buildingLightObjects = new List<GameObject>();
		public VertexColorGlobal[] buildingLightFlares = new VertexColorGlobal[0];
		public VertexColorGlobal[] buildingLightMeshes = new VertexColorGlobal[0];
		public Material[] shadowMaterials;
		public Color shadowColor;
		public Color shadowColorLighting;
	}
	public Components components = new Components();
	private Color currentBuildingLightColor;
	private Color currentBuildingFlareColor;
	private float currentBuildingLightStartTime;
	private float currentBuildingLightEndTime;
	private float currentTotalWeatherStrength;
	private float previousTotalWeatherStrength;
	public bool lightsOn;

	/// <summary>
	/// Stays false while the clock is before sunrise, so crossing sunriseTime counts exactly one
	/// new day per cycle.
	/// </summary>
	private bool newDay = true;

	private LightScheme currentScheme = new LightScheme();

	private Color previousAmbientColor = Color.white;
	private Color previousSkyColor = Color.white;
	private Color previousFogColor = Color.white;
	private Color previousLightColor = Color.white;

	/// <summary>
	/// Index of a weather that has just ended, held until its strength fades to 0.5 so its stat is
	/// counted once; -1 when nothing is pending.
	/// </summary>
	private int addWeatherStat = -1;

	/// <summary>
	/// Reused by time24hour so each read formats into the same builder.
	/// </summary>
	private StringBuilder time24hourSB;
	public string time24hour
	{
		get { return Utilities.FormatTime(currentTime, ref time24hourSB).ToString(); }
	}

	/// <summary>
	/// Inspector toggle: Update writes the weather systems to XML once and clears it.
	/// </summary>
	public bool save;

	public void Awake()
	{
		Init();
		// Northern turns the sky by negative clock degrees and Southern by positive ones, so the
		// sky runs the opposite way in each hemisphere.
		if (hemisphere == Hemisphere.Northern)
		{
			components.skyRotate.rotation = Quaternion.AngleAxis(-currentTime, Vector3.forward);
		}
		else if (hemisphere == Hemisphere.Southern)
		{
			components.skyRotate.rotation = Quaternion.AngleAxis(currentTime, Vector3.forward);
		}
	}

	private void Start()
	{
		// Start runs after every Awake, so the stepped colors and lightning brightness of zero are
		// applied once the scene's other objects exist.
		SetLightingStepped();
		LightningBrightnessUpdate(0.0f);
	}

	private void Init()
	{
		currentLightningStrength = lightningStrength;
		Singleton<LightingManager>.Instance = this;

		// Restores only when a persisted state was actually written (init set by OnDestroy);
		// otherwise weather starts fresh with a random wait before the first change.
		if (Singleton<LightingPersist>.Instance != null && Singleton<LightingPersist>.Instance.init)
		{
			currentTime = Singleton<LightingPersist>.Instance.currentTime;
			clockSpeed = Singleton<LightingPersist>.Instance.clockSpeed;
			// Starts at 1 because entry 0's strength is always rebuilt from the others; the
			// persisted array must be at least as long as weatherSystems.
			for (int i = 1; i < weatherSystems.Length; i++)
			{
				weatherSystems[i].strength = Singleton<LightingPersist>.Instance.weatherStrengths[i];
			}
			weatherTimer = Singleton<LightingPersist>.Instance.weatherTimer;
			nextWeatherTime = Singleton<LightingPersist>.Instance.nextWeatherTime;
			currentWeatherIndex = Singleton<LightingPersist>.Instance.currentWeatherIndex;
			previousWeatherIndex = Singleton<LightingPersist>.Instance.previousWeatherIndex;
			currentWeatherStrength = Singleton<LightingPersist>.Instance.currentWeatherStrength;
			autoWeather = Singleton<LightingPersist>.Instance.autoWeather;
		}
		else
		{
			weatherTimer = 0.0f;
			nextWeatherTime = weatherInterval.random;
		}

		// Forced so every stepped value is written on the first pass, even before any colors have
		// changed.
		CalculateLighting(true);
	}

	private void OnDestroy()
	{
		if (Singleton<LightingPersist>.Instance != null)
		{
			Singleton<LightingPersist>.Instance.currentTime = currentTime;
			Singleton<LightingPersist>.Instance.clockSpeed = clockSpeed;
			// A fresh array sized to the current systems; slot 0 stays zero because only overlays
			// are saved.
			Singleton<LightingPersist>.Instance.weatherStrengths = new float[weatherSystems.Length];
			for (int i = 1; i < weatherSystems.Length; i++)
			{
				Singleton<LightingPersist>.Instance.weatherStrengths[i] = weatherSystems[i].strength;
			}
			Singleton<LightingPersist>.Instance.init = true;
			Singleton<LightingPersist>.Instance.weatherTimer = weatherTimer;
			Singleton<LightingPersist>.Instance.nextWeatherTime = nextWeatherTime;
			Singleton<LightingPersist>.Instance.currentWeatherIndex = currentWeatherIndex;
			Singleton<LightingPersist>.Instance.previousWeatherIndex = previousWeatherIndex;
			Singleton<LightingPersist>.Instance.currentWeatherStrength = currentWeatherStrength;
			Singleton<LightingPersist>.Instance.autoWeather = autoWeather;
		}
	}

	private void Update()
	{
		if (Application.isPlaying)
		{
			if (autoWeather)
			{
				weatherTimer += Time.deltaTime;
				// Each time the random interval runs out, the weather toggles: an active weather
				// ends and is marked for stats, or from clear a new index is picked with a random
				// strength.
				if (weatherTimer >= nextWeatherTime)
				{
					weatherTimer = 0.0f;
					nextWeatherTime = weatherInterval.random;
					if (currentWeatherIndex != 0)
					{
						previousWeatherIndex = currentWeatherIndex;
						addWeatherStat = currentWeatherIndex;
						currentWeatherIndex = 0;
						currentWeatherStrength = 0.0f;
					}
					else
					{
						currentWeatherIndex = previousWeatherIndex;
						// Range with ints excludes the upper bound, so this picks 1 or 2 and
						// retries until it differs from the weather that just ended.
						while (currentWeatherIndex == previousWeatherIndex)
						{
							currentWeatherIndex = UnityEngine.Random.Range(1, 3);
						}
						currentWeatherStrength = weatherIntensity.random;
					}
				}

				for (int i = 1; i < weatherSystems.Length; i++)
				{
					// Eases every overlay toward its target each frame: the chosen index toward
					// currentWeatherStrength, the others toward zero. With weatherLerpSpeed 0.05
					// at 60 fps, each frame closes under 0.1% of the gap.
					weatherSystems[i].strength = Mathf.Lerp(weatherSystems[i].strength, i == currentWeatherIndex ? currentWeatherStrength : 0.0f, Time.deltaTime * weatherLerpSpeed);
					// Example: rain ends at strength 0.8, so addWeatherStat holds its index until
					// the lerp brings it to 0.5, then the run and profile counters rise by one and
					// the marker clears.
					if (i == addWeatherStat && weatherSystems[i].strength <= 0.5f)
					{
						Singleton<StatsManager>.Instance.currentRun.weatherCount[addWeatherStat]++;
						Singleton<StatsManager>.Instance.statsProfile._weatherCount++;
						addWeatherStat = -1;
					}
				}
			}

			bool lightningEnabled = false;
			// Storms are allowed while any system with a lightning storm is at or above its own
			// minimum strength.
			for (int i = 0; i < weatherSystems.Length; i++)
			{
				if (weatherSystems[i].hasLightningStorm && weatherSystems[i].strength >= weatherSystems[i].lightningStormMinStrength)
				{
					lightningEnabled = true;
				}
			}

			// Strike cycle: when storms are allowed and the wait has run out, strike; when the
			// active time has run out, end the strike and roll a new wait; otherwise count down
			// whichever timer applies. The wait keeps counting down even when storms are not
			// allowed.
			if (lightningEnabled && lightningWaitTimer <= 0.0f && !lightningStrike)
			{
				LightningStrike();
			}
			else if (lightningActiveTimer <= 0.0f && lightningStrike)
			{
				lightningStrike = false;
				lightningWaitTimer = lightningWaitDuration.random;
			}
			else if (lightningStrike)
			{
				lightningActiveTimer -= Time.deltaTime;
			}
			else
			{
				lightningWaitTimer -= Time.deltaTime;
			}

			if (lightningObject != null) lightningObject.SetActive(lightningStrike);

			currentTotalWeatherStrength = 0.0f;
			for (int i = 1; i < weatherSystems.Length; i++)
			{
				currentTotalWeatherStrength += weatherSystems[i].strength;
			}
			float max = 0.0f;
			for (int i = 1; i < weatherSystems.Length; i++)
			{
				max = Mathf.Max(max, weatherSystems[i].strength);
			}
			// Example: overlays at 0.3 and 0.7 give the base 0.3, so the base fades as the
			// strongest overlay rises, regardless of the overlay sum.
			weatherSystems[0].strength = 1.0f - max;

			// Skips the full blend on frames where neither the clock nor any weather strength
			// moved.
			if ((currentTime != previousTime && Application.isPlaying) || currentTotalWeatherStrength != previousTotalWeatherStrength)
			{
				CalculateLighting();
				previousTime = currentTime;
			}
			previousTotalWeatherStrength = currentTotalWeatherStrength;

			// Wraps before advancing, so currentTime can exceed 360 until the next frame; the day
			// checks allow up to 370 for this.
			if (currentTime > 360.0f)
			{
				currentTime -= 360.0f;
			}
			else if (currentTime < 0.0f)
			{
				currentTime += 360.0f;
			}
			currentTime += Time.deltaTime * (clockSpeed * 0.004166667f);

			// Counts the day and fires the score event when the clock passes sunrise, then re-arms
			// once the clock wraps below sunrise.
			if (currentTime >= sunriseTime && !newDay)
			{
				newDay = true;
				Singleton<StatsManager>.Instance.currentRun.dayCount++;
				Singleton<StatsManager>.Instance.statsProfile._dayCount++;
				Singleton<ScoreManager>.Instance.TriggerScoreEvent("newDay", false);
			}
			else if (currentTime < sunriseTime && newDay)
			{
				newDay = false;
			}
		}

		if (save)
		{
			save = false;
			SaveWeatherSystems();
		}
	}

	public void LightningStrike()
	{
		lightningStrike = true;
		// With the fade effect, one extra second is added and brightness is tweened from
		// lightningStrength down to zero over the whole active time through the named callback
		// below.
		lightningActiveTimer = lightningActiveDuration.random;

		if (lightningFadeOutEffect)
		{
			lightningActiveTimer += 1.0f;
			LeanTween.value(gameObject, "LightningBrightnessUpdate", lightningStrength, 0.0f, lightningActiveTimer, new object[] { "ease", LeanTweenType.easeOutQuad });
		}

		Singleton<AudioManager>.Instance.PlaySound("Thunder", 1.0f, null, UnityEngine.Random.Range(2.0f, 1.0f));
	}

	private void LightningBrightnessUpdate(float value)
	{
		currentLightningStrength = value;
	}

	/// <summary>
	/// Builds currentScheme for the current time and weather, then applies it. The base system is
	/// always blended; overlays only when their strength is above zero. Each later overlay is
	/// blended on top by its strength, so results depend on array order.
	/// </summary>
	public void CalculateLighting(bool forceUpdate = false)
	{
		int A;
		int B;
		float blendFactor;

		for (int i = 0; i < weatherSystems.Length; i++)
		{
			if (weatherSystems[i].strength > 0.0f || i == 0)
			{
				// Sky colors and the rest are blended separately, because sky timing can be
				// shifted by the schemes' sky offsets.
				if (CalculateBlend(weatherSystems[i].lightSchemes, true, out A, out B, out blendFactor))
				{
					weatherSystems[i].lightSchemes[A].Clone(weatherSystems[i].blendedScheme, true);
					weatherSystems[i].blendedScheme.Blend(weatherSystems[i].lightSchemes[B], blendFactor, true, 1.0f);
				}
				else
				{
					// No time window matched, so the first scheme is used unblended.
					weatherSystems[i].lightSchemes[0].Clone(weatherSystems[i].blendedScheme, true);
				}

				if (CalculateBlend(weatherSystems[i].lightSchemes, false, out A, out B, out blendFactor))
				{
					weatherSystems[i].lightSchemes[A].Clone(weatherSystems[i].blendedScheme, false);
					weatherSystems[i].blendedScheme.Blend(weatherSystems[i].lightSchemes[B], blendFactor, false, 1.0f);
				}
				else
				{
					weatherSystems[i].lightSchemes[0].Clone(weatherSystems[i].blendedScheme, false);
				}

				if (i == 0)
				{
					weatherSystems[i].blendedScheme.Clone(currentScheme, true);
					weatherSystems[i].blendedScheme.Clone(currentScheme, false);

					currentBuildingLightColor = weatherSystems[i].buildingLightColor;
					currentBuildingFlareColor = weatherSystems[i].buildingFlareColor;
					currentBuildingLightStartTime = weatherSystems[i].buildingLightStartTime;
					currentBuildingLightEndTime = weatherSystems[i].buildingLightEndTime;
				}
				else
				{
					currentScheme.Blend(weatherSystems[i].blendedScheme, weatherSystems[i].strength, true, 4.0f);
					currentScheme.Blend(weatherSystems[i].blendedScheme, weatherSystems[i].strength, false, 4.0f);

					// Sequential lerps: with base and two overlays at 0.5, the second overlay gets
					// half weight on a color already half-moved toward the first.
					currentBuildingLightColor = Color.Lerp(currentBuildingLightColor, weatherSystems[i].buildingLightColor, weatherSystems[i].strength);
					currentBuildingFlareColor = Color.Lerp(currentBuildingFlareColor, weatherSystems[i].buildingFlareColor, weatherSystems[i].strength);
					currentBuildingLightStartTime = Mathf.Lerp(currentBuildingLightStartTime, weatherSystems[i].buildingLightStartTime, weatherSystems[i].strength);
					currentBuildingLightEndTime = Mathf.Lerp(currentBuildingLightEndTime, weatherSystems[i].buildingLightEndTime, weatherSystems[i].strength);
				}
			}
		}

		if (lightningStrike)
		{
			currentScheme.AddLightningStrike(currentLightningStrength);
			if (lightningFadeOutEffect && Application.isPlaying)
			{
				// Alpha follows the fading strength as a fraction of the starting strength, and
				// shadows tint toward the lightning color.
				lightningScript.UpdateAlpha(currentLightningStrength / lightningStrength);
				for (int i = 0; i < components.shadowMaterials.Length; i++)
				{
					components.shadowMaterials[i].SetColor("_Color", Color.Lerp(components.shadowColor, components.shadowColorLighting, currentLightningStrength));
				}
			}
		}
		else
		{
			for (int i = 0; i < components.shadowMaterials.Length; i++)
			{
				components.shadowMaterials[i].SetColor("_Color", components.shadowColor);
			}
		}

		if (!lightningFadeOutEffect)
		{
			// Without the fade effect, a flash has no tween, so each change in strike state forces
			// a stepped update to show it and clear it at once.
			if (lightningStrike != previousLightningStrike)
			{
				forceUpdate = true;
			}
			previousLightningStrike = lightningStrike;
		}

		// Exits before any output when a required reference is not assigned, which keeps edit-mode
		// runs with partial setup from throwing.
		if (components.skyRotate == null || components.globalLightTrans == null || components.moonTrans == null || components.camTrans == null ||
			components.thisTrans == null || components.skyPlaneScript == null || components.sunShapeScript == null || components.sunFlareScript == null ||
			components.sunGlowScript == null || components.moonShapeScript == null || components.moonFlareScript == null || components.globalLight == null ||
			components.starMaterial == null || components.mainCam == null || components.cloudScripts == null)
		{
			return;
		}

		SetLightingSmooth();

		// The time test catches jumps larger than one frame's normal step plus 0.1 degrees; at
		// clockSpeed 200 and 60 fps the normal step is about 0.014, so a jump over about 0.114
		// forces an update.
		if (forceUpdate ||
			lightningStrike || //need this line to keep fast flickering and regular update together smoothly
			updateTimer <= 0.0f || Mathf.Abs(currentTime - previousTime) > Time.deltaTime * (clockSpeed * 0.004166667f) + 0.1f ||
			currentTotalWeatherStrength != previousTotalWeatherStrength || !Application.isPlaying)
		{
			// Stepped colors are rewritten only when forced, outside play mode, or when ambient or
			// sky color differs from what was last applied.
			if (forceUpdate ||
				currentScheme.ambientColour != previousAmbientColor || currentScheme.skyColor3 != previousSkyColor || !Application.isPlaying)
			{
				SetLightingStepped();
			}

			float playerHeightFromSky = components.globalLightTrans.position.y - components.camTrans.position.y;
			// Height of the global light above the camera, as a fraction of 900 and never below
			// zero: 450 units gives 0.5 and a shadow length of 0.75; past 900 the length drops
			// under 0.6.
			float shadowFactor = Mathf.Max((playerHeightFromSky / 900.0f), 0.0f);
			if (forceUpdate ||
				updateTimer <= 0.0f || Mathf.Abs(currentTime - previousTime) > Time.deltaTime * (clockSpeed * 0.004166667f) + 0.1f)
			{
				Singleton<ShadowManager>.Instance.shadowLength = 0.6f + (1.0f - shadowFactor) * 0.3f;
				Singleton<ShadowManager>.Instance.shadowDirection = ((components.globalLightTrans.position.x - components.camTrans.position.x) / 890.0f) * 0.5f;
				// Example: updateInterval 1 with clockSpeed 200 gives a one-second wait before the
				// next timed shadow update.
				updateTimer = updateInterval / clockSpeed * 200.0f;
			}
		}
		updateTimer -= Time.deltaTime;

		// Read back from the live outputs so the next call compares the new scheme against what is
		// actually shown.
		previousAmbientColor = RenderSettings.ambientLight;
		if (components.skyPlaneScript.vertexColors.Length >= 3)
		{
			previousSkyColor = components.skyPlaneScript.vertexColors[2];
		}
		previousFogColor = RenderSettings.fogColor;
		previousLightColor = components.globalLight.color;
	}

	private void SetLightingSmooth()
	{
		// Per-frame work: sky rotation, light height, moon angle, star fade and render settings,
		// plus weather grids and ambient sound levels.
		if (hemisphere == Hemisphere.Northern)
		{
			components.skyRotate.rotation = Quaternion.AngleAxis(-currentTime, Vector3.forward);
		}
		else if (hemisphere == Hemisphere.Southern)
		{
			components.skyRotate.rotation = Quaternion.AngleAxis(currentTime, Vector3.forward);
		}

		UpdateLightPosition();
		components.moonTrans.localEulerAngles = new Vector3((moonPhase + 120.0f), 0.0f, 90.0f);
		// The star fade bounds move with camera height above this object, and a camera pitched
		// upward (stored as over 180) adds 50 per degree, so 350 adds 500.
		float diffHeight = components.camTrans.position.y - components.thisTrans.position.y;
		float xAngle = components.camTrans.eulerAngles.x;
		diffHeight += xAngle > 180.0f ? (360.0f - xAngle) * 50.0f : 0.0f;
		components.starMaterial.SetFloat("_startFade", (currentScheme.starFadeStart - diffHeight));
		components.starMaterial.SetFloat("_endFade", (currentScheme.starFadeEnd - diffHeight));

		// Render settings are written only when some scheme color differs from the last applied
		// values.
		if (currentScheme.ambientColour != previousAmbientColor || currentScheme.skyColor3 != previousSkyColor || currentScheme.fogColour != previousFogColor || currentScheme.sunLightColor != previousLightColor)
		{
			RenderSettings.ambientLight = currentScheme.ambientColour;
			RenderSettings.fogColor = currentScheme.fogColour;
			RenderSettings.fogDensity = currentScheme.fogDensity;
			components.globalLight.color = currentScheme.sunLightColor;
		}

		float blendToDayTransition = 0.0f;
		// The branches expect dayEndTime below dayStartTime, so day spans the wrap. Example: end
		// 90, start 270, transition 20: dusk runs 80–100 with 85 giving 0.75, and dawn runs
		// 260–280.
		if ((currentTime > dayStartTime + dayTransitionDuration * 0.5f && currentTime <= 360.0f + 10.0f) || //is day (past dawn transition); 360 ensures it stays day if the clock is over
			(currentTime <= dayEndTime - dayTransitionDuration * 0.5f && currentTime >= -10.0f)) //is day (not yet into dusk transition)
		{
			blendToDayTransition = 1.0f;
		}
		else if (currentTime > dayEndTime - dayTransitionDuration * 0.5f && currentTime <= dayEndTime + dayTransitionDuration * 0.5f) //during the dusk transition
		{
			blendToDayTransition = 1.0f - (currentTime - (dayEndTime - dayTransitionDuration * 0.5f)) / dayTransitionDuration; //sets blending value to the percentage of the transition time
		}
		else if (currentTime > dayEndTime + dayTransitionDuration * 0.5f && currentTime <= dayStartTime - dayTransitionDuration * 0.5f) //is night (past dusk transition and hasn't reached dawn transition)
		{
			blendToDayTransition = 0.0f;
		}
		else if (currentTime > dayStartTime - dayTransitionDuration * 0.5f && currentTime <= dayStartTime + dayTransitionDuration * 0.5f)
		{
			blendToDayTransition = (currentTime - (dayStartTime - dayTransitionDuration * 0.5f)) / dayTransitionDuration;
		}

		for (int i = 0; i < weatherSystems.Length; i++)
		{
			// Maps strength 0 to -0.5, 1/3 to 0, and 1 to 1, so the grid and unweighted sounds
			// stay off until a weather is about a third on.
			float weatherScale = 1.5f * weatherSystems[i].strength - 0.5f;
			if (weatherSystems[i].weatherGrid != null)
			{
				weatherSystems[i].weatherGrid.weatherScale = weatherScale;
			}
			if (Application.isPlaying && weatherSystems[i].ambientSounds != null)
			{
				if (!weatherSystems[i].weightByTime)
				{
					weatherSystems[i].ambientSounds.UpdateSounds(weatherScale, weatherScale * ambientVolume);
				}
				else
				{
					// Time-weighted sounds get the day blend as their mix input and the weather
					// strength as their volume.
					weatherSystems[i].ambientSounds.UpdateSounds(blendToDayTransition, weatherSystems[i].strength * ambientVolume);
				}
			}
		}
	}

	private void SetLightingStepped()
	{
		// Six sky vertex entries are written below, so the array is filled by Init when empty.
		if (components.skyPlaneScript.vertexColors.Length <= 0)
		{
			components.skyPlaneScript.Init();
		}
		components.skyPlaneScript.vertexColors[0] = currentScheme.skyColor1;
		components.skyPlaneScript.vertexColors[1] = currentScheme.skyColor1;
		components.skyPlaneScript.vertexColors[2] = currentScheme.skyColor3;
		components.skyPlaneScript.vertexColors[3] = currentScheme.skyColor3;
		components.skyPlaneScript.vertexColors[4] = currentScheme.skyColor2;
		components.skyPlaneScript.vertexColors[5] = currentScheme.skyColor2;
		components.skyPlaneScript.UpdateVertexColors();
		components.mainCam.backgroundColor = currentScheme.skyColor1;

		components.sunShapeScript.color = currentScheme.sunShapeColour;
		for (int i = 0; i < components.sunGlowScript.vertexColors.Length; i++)
		{
			components.sunGlowScript.vertexColors[i] = currentScheme.sunGlowColour;
			// Keeps the glow color's alpha only on vertex 1; every other vertex becomes fully
			// transparent.
			components.sunGlowScript.vertexColors[i].a *= i == 1 ? 1 : 0;
		}
		components.sunGlowScript.UpdateVertexColors();
		components.sunFlareScript.color = currentScheme.sunFlareColour;

		// The rainbow follows the strongest rainbow-capable system, shaped by the curve and scaled
		// by the scheme's own rainbow strength.
		float maxRainbow = 0.0f;
		for (int i = 0; i < weatherSystems.Length; i++)
		{
			if (weatherSystems[i].hasRainbow)
			{
				maxRainbow = Mathf.Max(maxRainbow, weatherSystems[i].strength);
			}
		}
		float rainbowStrength = rainbowStrengthCurve.Evaluate(maxRainbow) * currentScheme.rainbowStrength;
		components.flareMaterial.SetColor("_SecondaryTexScale", Color.white * rainbowStrength);

		components.moonShapeScript.color = currentScheme.moonShapeColour;
		components.moonFlareScript.color = currentScheme.moonFlareColour;

		int count = components.cloudScripts.Count;
		for (int i = 0; i < count; i++)
		{
			components.cloudScripts[i].color = currentScheme.cloudColor;
		}

		// Lights are on inside the window after start up to end, using the weather-blended times;
		// if start is not below end the window is empty and they stay off.
		if (currentTime > currentBuildingLightStartTime && currentTime <= currentBuildingLightEndTime)
		{
			lightsOn = true;
			int lightCount = components.buildingLightObjects.Count;
			for (int i = 0; i < lightCount; i++)
			{
				// Changes only objects whose active state differs, so repeated calls leave
				// matching objects alone.
				if (components.buildingLightObjects[i] != null && !components.buildingLightObjects[i].activeSelf)
				{
					components.buildingLightObjects[i].SetActive(true);
				}
			}
			for (int i = 0; i < components.buildingLightFlares.Length; i++)
			{
				components.buildingLightFlares[i].color = currentBuildingFlareColor;
			}
			for (int i = 0; i < components.buildingLightMeshes.Length; i++)
			{
				components.buildingLightMeshes[i].color = currentBuildingLightColor;
			}

			for (int i = 0; i < components.buildingMaterials.Length; i++)
			{
				components.buildingMaterials[i].SetColor("_GlowColor", currentBuildingLightColor);
				components.buildingMaterials[i].SetFloat("_GlowScale", 1.0f);
			}
		}
		else
		{
			lightsOn = false;
			int lightCount = components.buildingLightObjects.Count;
			for (int i = 0; i < lightCount; i++)
			{
				if (components.buildingLightObjects[i] != null && components.buildingLightObjects[i].activeSelf)
				{
					components.buildingLightObjects[i].SetActive(false);
				}
			}

			for (int i = 0; i < components.buildingMaterials.Length; i++)
			{
				components.buildingMaterials[i].SetFloat("_GlowScale", 0.0f);
			}
		}
	}

	private void UpdateLightPosition()
	{
		// Same bands as the ambient day blend but with sunrise, sunset and sunSetRiseDuration; 1
		// is full day, 0 full night.
		float blendToDayTransition = 0.0f;
		if (currentTime > sunriseTime + sunSetRiseDuration * 0.5f && currentTime <= 360.0f + 10.0f) //is day (past dawn transition) 360 ensures it stays day if the clock is over
		{
			blendToDayTransition = 1.0f;
		}
		else if (currentTime <= sunsetTime - sunSetRiseDuration * 0.5f && currentTime >= -10.0f) //is day (not yet into dusk transition)
		{
			blendToDayTransition = 1.0f;
		}
		else if (currentTime > sunsetTime - sunSetRiseDuration * 0.5f && currentTime <= sunsetTime + sunSetRiseDuration * 0.5f) //during the dusk transition
		{
			blendToDayTransition = 1.0f - (currentTime - (sunsetTime - sunSetRiseDuration * 0.5f)) / (sunSetRiseDuration); //sets blending value to the percentage of the transition time
		}
		else if (currentTime > sunsetTime + sunSetRiseDuration * 0.5f && currentTime <= sunriseTime - sunSetRiseDuration * 0.5f) //is night (past dusk transition and hasn't reached dawn transition)
		{
			blendToDayTransition = 0.0f;
		}
		else if (currentTime > sunriseTime - sunSetRiseDuration * 0.5f && currentTime <= sunriseTime + sunSetRiseDuration * 0.5f)
		{
			blendToDayTransition = (currentTime - (sunriseTime - sunSetRiseDuration * 0.5f)) / (sunSetRiseDuration);
		}

		// Full day puts the light at sunHeight and night at moonHeight; a blend of 0.25 places it
		// three quarters of the way toward moonHeight.
		float sunHeightInterpolated = Mathf.Lerp(sunHeight, moonHeight, 1.0f - blendToDayTransition);
		components.globalLightTrans.localPosition = new Vector3(components.globalLightTrans.localPosition.x,
																sunHeightInterpolated,
																components.globalLightTrans.localPosition.z);
	}

	/// <summary>
	/// Schemes are expected in clock order, each with a start and end, and the list wraps. Returns
	/// true with A, B and a factor: between two schemes the factor runs 0 to 1; inside a scheme's
	/// own span it is 0.
	/// </summary>
	private bool CalculateBlend(LightScheme[] schemes, bool isSky, out int A, out int B, out float blendFactor)
	{
		//find scenario (A, B)
		A = -1;
		B = -1;
		blendFactor = 0.0f;
		int schemeCount = schemes.Length;
		for (int i = 0; i < schemeCount; i++)
		{
			int prev = (i - 1) >= 0 ? (i - 1) : (schemeCount - 1);
			int next = (i + 1) >= schemeCount ? 0 : (i + 1);
			float lastEnd = schemes[prev].endTime;
			float startStart = schemes[i].startTime;
			float startEnd = schemes[i].endTime;
			float endStart = schemes[next].startTime;
			if (isSky)
			{
				lastEnd += schemes[prev].skyShiftEnd;
				startStart += schemes[i].skyShiftStart;
				startEnd += schemes[i].skyShiftEnd;
				endStart += schemes[next].skyShiftStart;
			}

			float time = currentTime;
			// The first scheme pulls values over 180 down by 360 so the last scheme's late end
			// compares with an early start. Example: schemes 60–100 and 200–300 at time 330:
			// lastEnd -60, time -30, factor (−30+60)/(60+60) = 0.25 from scheme 1 to scheme 0.
			if (i == 0)
			{
				lastEnd -= lastEnd > 180.0f ? 360 : 0;
				startStart -= startStart > 180.0f ? 360 : 0;
				time -= time > 180.0f ? 360 : 0;
			}
			// The last scheme pushes values under 180 up by 360 so the gap to the first scheme
			// past midnight is continuous.
			if (i == schemeCount - 1)
			{
				startEnd += startEnd < 180.0f ? 360 : 0;
				endStart += endStart < 180.0f ? 360 : 0;
				time += time < 180.0f ? 360 : 0;
			}

			if (time > lastEnd && time <= startStart)
			{
				A = prev;
				B = i;
				float interval = (startStart - lastEnd);
				blendFactor = (time - lastEnd) / interval;
				return true;
			}
			else if (time > startStart && time <= startEnd)
			{
				A = i;
				B = next;
				blendFactor = 0.0f;
				return true;
			}
			else if (time > startEnd && time <= endStart)
			{
				A = i;
				B = next;
				float interval = (endStart - startEnd);
				blendFactor = (time - startEnd) / interval;
				return true;
			}
		}
		return false;
	}

	private void SaveWeatherSystems()
	{
		// Serializes the systems into the writer's own builder, then overwrites XML/weather.xml
		// under the data path in UTF-8 without a byte order mark.
		XmlSerializer serializer = new XmlSerializer(typeof(WeatherSystem[]));
		Utf8StringWriter fakeWriter = new Utf8StringWriter();
		UTF8Encoding encoding = new UTF8Encoding(false);
		StringBuilder sb = fakeWriter.GetStringBuilder();
		string result = string.Empty;
		sb.Length = 0;
		serializer.Serialize(fakeWriter, weatherSystems);
		result = sb.ToString();

		string pathdir = Application.dataPath + "/XML";
		if (!System.IO.Directory.Exists(pathdir))
		{
			System.IO.Directory.CreateDirectory(pathdir);
		}
		string path = pathdir + "/weather.xml";
		System.IO.StreamWriter sw = new System.IO.StreamWriter(path, false, encoding);
		sw.Write(result);
		sw.Close();
	}

	public void UpdateAmbientVolume(float value)
	{
		ambientVolume = value;
	}

	public void AnimateToTime(float time, float speed)
	{
		// Picks whichever of time, time-360 or time+360 is closest, so the tween takes the short
		// way around. Example: from 350 to 10, the distances are 340, 700 and 20, so the target
		// becomes 370.
		float dif1 = Mathf.Abs(time - currentTime);
		float dif2 = Mathf.Abs(time - 360.0f - currentTime);
		float dif3 = Mathf.Abs(time + 360.0f - currentTime);
		if (dif2 < dif1 && dif2 < dif3)
		{
			time -= 360.0f;
		}
		else if (dif3 < dif1 && dif3 < dif2)
		{
			time += 360.0f;
		}
		LeanTween.value(gameObject, TimeAnimateUpdate, currentTime, time, speed).setEase(LeanTweenType.easeInOutCubic).setUseEstimatedTime(true);
	}

	private void TimeAnimateUpdate(float value)
	{
		// Wraps tweened values back to 0–360; from the example above, 365 is stored as 5.
		if (value > 360.0f) value -= 360.0f;
		if (value < 0.0f) value += 360.0f;
		currentTime = value;
	}

	public void AnimateToWeather(int weatherIndex, float strength, float speed)
	{
		// Setting the target fields keeps the automatic weather lerp in Update heading toward the
		// same values as the tweens.
		currentWeatherIndex = weatherIndex;
		currentWeatherStrength = strength;
		for (int i = 0; i < weatherSystems.Length; i++)
		{
			if (i != 0)
			{
				if (i == weatherIndex)
				{
					// Each tween passes its index as a boxed parameter so one callback can tell
					// the systems apart.
					LeanTween.value(gameObject, WeatherAnimateUpdate, weatherSystems[i].strength, strength, speed).setEase(LeanTweenType.easeInOutCubic).setUseEstimatedTime(true).setOnUpdateParam(i);
				}
				else
				{
					LeanTween.value(gameObject, WeatherAnimateUpdate, weatherSystems[i].strength, 0.0f, speed).setEase(LeanTweenType.easeInOutCubic).setUseEstimatedTime(true).setOnUpdateParam(i);
				}
			}
		}
	}

	private void WeatherAnimateUpdate(float value, object weatherIndex)
	{
		weatherSystems[(int)weatherIndex].strength = value;
	}

	public void ResetForBuild()
	{
		// Zero wait and timer make the first automatic weather check in play mode pass at once and
		// start a new weather.
		currentTime = 280.0f;
		clockSpeed = 200.0f;
		for (int i = 1; i < weatherSystems.Length; i++)
		{
			weatherSystems[i].strength = 0.0f;
			weatherSystems[i].weatherGrid.Stop();
		}
		weatherTimer = 0.0f;
		nextWeatherTime = 0.0f;
		currentWeatherIndex = 0;
		previousWeatherIndex = 0;
		currentWeatherStrength = 0.0f;
		autoWeather = true;
	}
}
