using System.IO;
using UnityEngine;

/// <summary>
/// The game's scene, built in code as the scene file would hold it: the managers, the player and
/// the screens, with plain inspector values and blank art. As when Unity loads a scene, every object
/// is made and filled in first, then all wake together (Awake and OnEnable, in the order made), so
/// that each manager finds the others from its Awake.
/// </summary>
public static partial class GameScene {
	// Layers and tags the game's code and data use.
	const int terrainLayer = 8;

	// Where the rider sits at the start: just past the first keypoint, on its flat start, so that
	// a run's distance (the rider's x, where the distance markers sit) starts at 0.
	static readonly Vector2 terrainStart = new Vector2(-0.5f, 0);
	static readonly Vector3 riderStart = new Vector3(0, 1, 0);

	static Transform loading;   // holds the new objects, inactive, until they all wake

	public static void Build(int level) {
		GameObject holder = new GameObject("(loading)");
		holder.SetActive(false);
		loading = holder.transform;

		Managers();
		PowerUps();
		Rider();
		Items();
		Pickups();
		Screens();
		Ride();
		Hazards();
		Goals();
		World();
		Markers();
		Tutorial();
		Menus();
		DebugMenu();
		if (level == 1) Capture();
		// A label whose text is a key of the localisation file follows the language.
		foreach (UILabel label in loading.GetComponentsInChildren<UILabel>(true)) {
			if (Localization.Exists(label.text)) label.gameObject.AddComponent<UILocalize>().key = label.text;
		}

		// Unity's loader fills every serialized field (empty strings, arrays and lists, plain
		// classes) before the scripts wake.
		foreach (MonoBehaviour b in holder.GetComponentsInChildren<MonoBehaviour>(true)) {
			SceneValues.Fill(b);
		}
		foreach (MonoBehaviour b in prefabs.GetComponentsInChildren<MonoBehaviour>(true)) {
			SceneValues.Fill(b);
		}

		holder.SetActive(true);
		foreach (Transform root in holder.transform) {
			root.parent = null;
		}
		Object.DestroyImmediate(holder);
	}

	/// <summary>
	/// Prints what is on screen: the active labels (but those faded or scaled out to nothing), the
	/// buttons that take a tap, sliders and toggles, the sounds playing, the low-pass filters on,
	/// the panels faded, what stands at the goal flag, the sky's colour and the town's lights, and
	/// the debug menu's lines.
	/// </summary>
	public static void Print(TextWriter output) {
		foreach (UILabel label in Object.FindObjectsOfType(typeof(UILabel))) {
			if (Shown(label) && label.enabled && label.alpha > 0) output.WriteLine("label " + label.name + ": " + label.text);
		}
		foreach (UIButton button in Object.FindObjectsOfType(typeof(UIButton))) {
			if (Shown(button) && button.isEnabled) output.WriteLine("button " + button.name);
		}
		foreach (UISlider slider in Object.FindObjectsOfType(typeof(UISlider))) {
			if (slider.gameObject.activeInHierarchy) output.WriteLine("slider " + slider.name + ": " + slider.value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
		}
		foreach (UIToggle toggle in Object.FindObjectsOfType(typeof(UIToggle))) {
			if (toggle.gameObject.activeInHierarchy) output.WriteLine("toggle " + toggle.name + ": " + (toggle.value ? "on" : "off"));
		}
		foreach (AudioSource source in Object.FindObjectsOfType(typeof(AudioSource))) {
			if (source.isPlaying) output.WriteLine("sound " + source.name);
		}
		foreach (AudioLowPassFilter filter in Object.FindObjectsOfType(typeof(AudioLowPassFilter))) {
			if (filter.enabled) output.WriteLine("low-pass " + filter.name + ": " + filter.cutoffFrequency.ToString("0", System.Globalization.CultureInfo.InvariantCulture) + " Hz");
		}
		foreach (UIPanel panel in Object.FindObjectsOfType(typeof(UIPanel))) {
			if (panel.alpha < 1) output.WriteLine("panel " + panel.name + ": " + panel.alpha.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
		}
		foreach (GoalFlag flag in Object.FindObjectsOfType(typeof(GoalFlag))) {
			output.WriteLine("goal flag at x " + flag.transform.position.x.ToString(System.Globalization.CultureInfo.InvariantCulture) + ": " + (flag.goalFlag.activeSelf ? "flag" : "bird"));
		}
		output.WriteLine(string.Format(System.Globalization.CultureInfo.InvariantCulture, "sky {0:0.00} {1:0.00} {2:0.00}{3}", Camera.main.backgroundColor.r, Camera.main.backgroundColor.g, Camera.main.backgroundColor.b, Object.FindObjectsOfType(typeof(BuildingLight)).Length > 0 ? ", lights on" : ""));
		// The debug menu's lines, open or in play (but its invisible hot zone).
		foreach (string line in Host.guiLines) {
			if (line != "[]") output.WriteLine("debug " + line);
		}
	}

	// Active and not scaled to nothing.
	static bool Shown(Component c) {
		Vector3 scale = c.transform.lossyScale;
		return c.gameObject.activeInHierarchy && scale.x != 0 && scale.y != 0;
	}

	// A new object under parent (or at the scene's top).
	static GameObject Obj(string name, Transform parent = null) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent != null ? parent : loading;
		return go;
	}

	static GameObject Obj(string name, Transform parent, Vector3 localPosition) {
		GameObject go = Obj(name, parent);
		go.transform.localPosition = localPosition;
		return go;
	}

	// An object holding one component, named after it.
	static T Manager<T>() where T : Component {
		return Obj(typeof(T).Name).AddComponent<T>();
	}

	static void Managers() {
		GameObject cameraObj = Obj("Main Camera");
		cameraObj.tag = "MainCamera";
		cameraObj.transform.position = riderStart + new Vector3(6, 2, -30);
		cameraObj.AddComponent<Camera>();
		CameraScript cameraScript = cameraObj.AddComponent<CameraScript>();
		cameraScript.blur = cameraObj.AddComponent<Blur>();
		cameraScript.blur.enabled = false;
		cameraScript.trackingTrans = Obj("Tracking Point").transform;

		// The device's language (the setting GAME_LANGUAGE), where the localisation file has it; set
		// first, before the first screen shows its labels.
		LocalisationManager localisation = Manager<LocalisationManager>();
		localisation.detectOnStart = true;
		localisation.availableLanguages = new System.Collections.Generic.List<SystemLanguage> {
			SystemLanguage.English, SystemLanguage.French, SystemLanguage.Spanish, SystemLanguage.Italian, SystemLanguage.German
		};
		Manager<GameStateManager>();
		Manager<TimeManager>();
		Manager<GraphicsManager>();
		Manager<TutorialManager>();
		Manager<StatsManager>();
		Manager<ScoreManager>().scoreEvents = ScoreEvents();
		Manager<GoalManager>();
		// The run's score and distance go to the leaderboards (once the player signs in).
		Manager<GCManager>();
		iCloudSyncManager sync = Manager<iCloudSyncManager>();
		sync.autoSync = true;
		// The save's format: protobuf, or XML with the setting GAME_SAVE_FORMAT=XML.
		sync.serializer = System.Environment.GetEnvironmentVariable("GAME_SAVE_FORMAT") == "XML" ? iCloudSyncManager.Serializer.XML : iCloudSyncManager.Serializer.ProtoBuf;
		Manager<DebugManager>().totalPages = 14;
		Manager<ElderManager>();
		Manager<CollectableManager>();

		// The sounds the code plays by name, each on its own source.
		AudioManager audio = Manager<AudioManager>();
		string[] names = { "Jump", "Snow Jump", "Snow Land", "Ramp Hit", "HoverJump", "HoverLand", "CrashLand", "Boost", "BoostDecay", "RocketBoostStart", "WingsuitFill", "CrashChasm", "RockCrash", "Board Thrum", "Land", "CountdownTick", "CountdownEnd", "Coin", "Super Coin", "Power Up", "MagnetHum", "Llama", "TrickLandLarge", "Thunder", "UI Tap", "Crash Rock", "Rock Bounce", "Rock Smash", "Flag Rip" };
		audio.sounds = new AudioManager.Sound[names.Length];
		for (int i = 0; i < names.Length; i++) {
			audio.sounds[i] = new AudioManager.Sound();
			audio.sounds[i].name = names[i];
			audio.sounds[i].source = Obj(names[i], audio.transform).AddComponent<AudioSource>();
			audio.sounds[i].source.clip = Blank(names[i]);
		}
		audio.music = Obj("Music", audio.transform).AddComponent<AudioSource>();

		// One sheet, sheet 0: the rider's sprites.
		SpriteManager sprites = Manager<SpriteManager>();
		sprites.sheets = new SpriteController[] { Obj("Sprite Sheet 0", sprites.transform).AddComponent<SpriteController>() };

		// The hill: TerrainManager lays it out, MeshGenerator makes its mesh and collider.
		TerrainManager terrain = Manager<TerrainManager>();
		terrain.startPoint = terrainStart;
		TerrainManager.TerrainZone zone = new TerrainManager.TerrainZone();
		// Hills that start and end flat, so the rider leaves the ground only by a jump, a ramp or
		// a chasm.
		zone.shapes = new HillShape[] { HillShape.SineInOut, HillShape.QuadInOut };
		zone.hillWidth = new MinMaxFloat(40, 80);
		zone.hillDrop = new MinMaxFloat(8, 24);
		zone.chasmChance = 0.3f;
		zone.chasmWidth = new MinMaxFloat(12, 20);
		zone.chasmDrop = new MinMaxFloat(1, 3);
		zone.iceChance = 0.2f;
		terrain.terrainZones = new TerrainManager.TerrainZone[] { zone };
		GameObject ground = Obj("Terrain");
		ground.tag = "Terrain";
		ground.layer = terrainLayer;
		ground.AddComponent<MeshGenerator>();
	}
}
