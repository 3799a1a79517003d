using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The world: the sky turning with the clock (LightingManager, its light schemes for dawn, day,
// dusk and night in the clear base weather, snow and a storm that auto weather picks from, and the
// lightning), the clock on the gameplay screen, the town's lights, the stars, the ambience, the
// sounds no other part brings, and the labels whose text is a key in the localisation file.
public static partial class GameScene {

	static void World() {
		Camera cam = Made<CameraScript>().camera;
		Manager<LightingPersist>();

		GameObject lightingObj = Obj("Lighting");
		Transform sky = Obj("Sky", lightingObj.transform).transform;
		Transform sun = Obj("Sun", sky, new Vector3(0, 400, 500)).transform;
		Transform moon = Obj("Moon", sky, new Vector3(0, -400, 500)).transform;
		ParticleSystem stars = Obj("Stars", sky).AddComponent<ParticleSystem>();
		stars.emissionRate = 500;
		stars.startLifetime = 1000;
		stars.gameObject.AddComponent<Stars>();
		LightingManager.Components parts = new LightingManager.Components();
		parts.skyRotate = sky;
		parts.skyPlaneScript = Shape("Sky Plane", sky, 6);
		parts.sunShapeScript = Shape("Sun Shape", sun);
		parts.sunFlareScript = Shape("Sun Flare", sun);
		parts.sunGlowScript = Shape("Sun Glow", sun);
		parts.moonTrans = moon;
		parts.moonShapeScript = Shape("Moon Shape", moon);
		parts.moonFlareScript = Shape("Moon Flare", moon);
		parts.cloudScripts = new List<VertexColorGlobal> { Shape("Cloud", lightingObj.transform) };
		parts.globalLight = Obj("Global Light", lightingObj.transform).AddComponent<Light>();
		parts.globalLightTrans = parts.globalLight.transform;
		parts.camTrans = cam.transform;
		parts.mainCam = cam;
		parts.thisTrans = lightingObj.transform;
		parts.flareMaterial = new Material(Shader.Find("Flare"));
		parts.starMaterial = new Material(Shader.Find("Stars"));
		parts.buildingMaterials = new Material[] { new Material(Shader.Find("Building")) };
		parts.shadowMaterials = new Material[] { new Material(Shader.Find("Shadow")) };

		// The town in the distance: two building lights with flickering flares.
		Transform town = Obj("Town", cam.transform, new Vector3(0, -10, 300)).transform;
		parts.buildingLightFlares = new VertexColorGlobal[2];
		for (int i = 0; i < 2; i++) {
			GameObject light = Obj("Building Light " + (i + 1), town, new Vector3(i * 20, 0, 0));
			light.AddComponent<BuildingLight>();
			VertexColorGlobal flare = parts.buildingLightFlares[i] = Shape("Flare", light.transform);
			FlareFlicker flicker = flare.gameObject.AddComponent<FlareFlicker>();
			flicker.thisFlare = flare;
			flicker.alphaRange = new MinRangeFloat(0.5f, 0.5f);
			flicker.timerRange = new MinRangeFloat(0.2f, 0.5f);
			flare.gameObject.AddComponent<FlareFlickerRegister>();
		}

		GameObject bolt = Obj("Lightning", lightingObj.transform);
		bolt.AddComponent<CustomLineRenderer>();
		LightningBolt lightning = bolt.AddComponent<LightningBolt>();
		lightning.lightningOrigin = Obj("Lightning Origin", cam.transform, new Vector3(0, 30, 100)).transform;
		bolt.SetActive(false);

		// The clock runs from noon (0) through sunset (90), midnight (180) and sunrise (270): a day
		// of 432 s at clock speed 200, from 280 (06:40) as a build starts. The weather changes
		// every 30 to 60 s; a strong storm strikes lightning every 3 to 8 s.
		LightingManager lighting = lightingObj.AddComponent<LightingManager>();
		lighting.components = parts;
		lighting.currentTime = 280;
		lighting.clockSpeed = 200;
		lighting.updateInterval = 0.25f;
		lighting.weatherInterval = new MinRangeFloat(30, 30);
		lighting.weatherIntensity = new MinRangeFloat(0.6f, 0.3f);
		lighting.weatherLerpSpeed = 0.2f;
		lighting.lightningObject = bolt;
		lighting.lightningScript = lightning;
		lighting.lightningStrength = 0.5f;
		lighting.lightningFadeOutEffect = true;
		lighting.lightningActiveDuration = new MinRangeFloat(0.1f, 0.2f);
		lighting.lightningWaitDuration = new MinRangeFloat(3, 5);
		lighting.sunriseTime = lighting.dayStartTime = 270;
		lighting.sunsetTime = lighting.dayEndTime = 90;
		lighting.sunSetRiseDuration = lighting.dayTransitionDuration = 20;
		lighting.sunHeight = 500;
		lighting.moonHeight = 300;
		lighting.ambientVolume = 0.5f;
		lighting.rainbowStrengthCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
		WeatherSystem[] weathers = lighting.weatherSystems = new WeatherSystem[] {
			Weather("Clear", Color.white, 0), Weather("Snow", Color.white, 0.5f), Weather("Storm", Color.black, 0.6f)
		};
		weathers[1].weatherGrid = Grid("Snow");
		weathers[2].weatherGrid = Grid("Storm");
		weathers[2].hasLightningStorm = true;
		weathers[2].lightningStormMinStrength = 0.4f;
		// The ambience: night and day sounds in clear weather, the storm's wind as it grows.
		LoopingSound ambience = weathers[0].ambientSounds = Loop("Night Ambience", lightingObj.transform);
		ambience.soundSets = ambience.soundSets.Append(Loop("Day Ambience", ambience.transform).soundSets[0]).ToArray();
		weathers[0].weightByTime = true;
		weathers[2].ambientSounds = Loop("Storm Wind", lightingObj.transform);
		ambience.playing = weathers[2].ambientSounds.playing = true;

		// The clock on the gameplay screen; the debug menu's lighting page shows and hides it.
		GuiGameplay gameplay = Made<GuiGameplay>();
		Transform clock = gameplay.clockPanel.transform;
		gameplay.clockHourHand = Obj("Hour Hand", clock).transform;
		gameplay.clockMinuteHand = Obj("Minute Hand", clock).transform;
		gameplay.clockTime = Label("Clock Label", clock, "");
		Made<DebugManager>().clock = gameplay.clockPanel;

		// The title's view, its FOV fitted to the screen as it draws.
		GameObject title = Obj("Title Camera");
		title.AddComponent<Camera>();
		title.AddComponent<UpdateTitleFov>();
	}

	// A blank mesh of that many vertices, coloured by its vertex colours.
	static VertexColorGlobal Shape(string name, Transform parent, int vertices = 4) {
		GameObject obj = Obj(name, parent);
		obj.AddComponent<MeshFilter>().sharedMesh = new Mesh();
		obj.GetComponent<MeshFilter>().sharedMesh.vertices = new Vector3[vertices];
		obj.AddComponent<MeshRenderer>();
		return obj.AddComponent<VertexColorGlobal>();
	}

	// A weather's day, dusk, night and dawn: the clear sky's colours turned toward tint by amount.
	// Its building lights are on from sunset to sunrise.
	static WeatherSystem Weather(string name, Color tint, float amount) {
		WeatherSystem weather = new WeatherSystem();
		weather.name = name;
		weather.buildingLightColor = weather.buildingFlareColor = new Color(1, 0.8f, 0.5f, 1);
		weather.buildingLightStartTime = 90;
		weather.buildingLightEndTime = 270;
		string[] names = { "Day", "Dusk", "Night", "Dawn" };
		float[] times = { 300, 60, 80, 100, 120, 240, 260, 280 };
		Color[] skies = { new Color(0.45f, 0.7f, 1, 1), new Color(0.8f, 0.4f, 0.3f, 1), new Color(0.05f, 0.05f, 0.15f, 1), new Color(0.9f, 0.55f, 0.45f, 1) };
		weather.lightSchemes = new LightScheme[4];
		for (int i = 0; i < 4; i++) {
			LightScheme scheme = weather.lightSchemes[i] = new LightScheme();
			scheme.name = names[i];
			scheme.startTime = times[i * 2];
			scheme.endTime = times[i * 2 + 1];
			scheme.skyColor1 = scheme.skyColor2 = scheme.skyColor3 = scheme.fogColour = Color.Lerp(skies[i], tint, amount);
			scheme.ambientColour = scheme.sunLightColor = scheme.cloudColor = Color.Lerp(scheme.skyColor1, Color.white, 0.5f);
		}
		return weather;
	}

	// The weather's particles in a grid of cells around the view.
	static WeatherGrid Grid(string name) {
		WeatherGrid grid = Obj(name + " Grid").AddComponent<WeatherGrid>();
		grid.emissionRate = 40;
		grid.weatherGrid = new PrefabGrid();
		grid.weatherGrid.prefab = Obj(name + " Cell", prefabs.transform);
		grid.weatherGrid.prefab.AddComponent<ParticleSystem>();
		return grid;
	}
}
