using System.Linq;
using UnityEngine;

// The ride in full: the rider's trails, sounds and wingsuit parts, the gameplay screen's speed
// meter and wingsuit button, and the score events the ride triggers.
public static partial class GameScene {

	static void Ride() {
		Player player = Made<Player>();
		GuiGameplay gameplay = Made<GuiGameplay>();

		// The speed trail shows high in a flip and in the wingsuit.
		SpeedTrail trail = Obj("Speed Trail", player.transform).AddComponent<SpeedTrail>();
		trail.gameObject.AddComponent<TrailRenderer>();
		trail.startWidth = 1;
		trail.endWidth = 0.2f;

		// The snow spray, with its jump and land sounds, and the crash spray.
		PlayerParticles particles = Obj("Player Particles", player.transform).AddComponent<PlayerParticles>();
		particles.emissionRateScale = 1;
		particles.snowTrailTrans = Obj("Snow Trail", particles.transform).transform;
		PlayerParticles.ParticleTrail snow = new PlayerParticles.ParticleTrail();
		snow.name = "Snow";
		snow.material = SurfaceMaterial.Snow;
		snow.particleSystem = particles.snowTrailTrans.gameObject.AddComponent<ParticleSystem>();
		snow.emissionRate = 40;
		snow.startSize = new MinRangeFloat(true, 0.2f, 0.6f);
		snow.startLifetime = new MinRangeFloat(true, 0.3f, 0.7f);
		snow.startSpeed = new MinRangeFloat(true, 1, 4);
		snow.jumpSound = "Snow Jump";
		snow.landSound = "Snow Land";
		particles.trails = new PlayerParticles.ParticleTrail[] { snow };
		particles.crashParticles = Obj("Crash Particles", particles.transform).AddComponent<ParticleSystem>();
		particles.crashEmissionRate = 100;

		// The board's hiss on snow.
		PlayerSounds sounds = Obj("Player Sounds", player.transform).AddComponent<PlayerSounds>();
		sounds.volumeScale = 1;
		PlayerSounds.SurfaceSound snowSound = new PlayerSounds.SurfaceSound();
		snowSound.name = "Snow";
		snowSound.material = SurfaceMaterial.Snow;
		snowSound.loopingSound = Loop("Snow Loop", sounds.transform);
		sounds.surfaceSounds = new PlayerSounds.SurfaceSound[] { snowSound };

		// Each character's wingsuit: the suit's sprite (the poncho that inflates), its scarfs,
		// particles and wind loop, hidden until it flies.
		MovementWingsuit wingsuit = player.wingsuit;
		wingsuit.proximityCheckInterval = 5;
		wingsuit.loopStat.stat = "wingsuitLoops";
		wingsuit.distanceStat.stat = "metersFlown";
		wingsuit.proximityDistanceStat.stat = "metersFlownProximity";
		wingsuit.archwayStat.stat = "wingsuitArchways";
		Character[] characters = Made<CharacterManager>().characters;
		wingsuit.torsoTrans = characters[0].transform.Find("Torso");
		Material material = Made<PlayerColor>().playerMaterial;
		foreach (Character character in characters) {
			GameObject suit = Obj("Wingsuit", character.transform);
			character.sprites.sprites = character.sprites.sprites.Append(Sprite(suit, new Vector2(2, 1), false)).ToArray();
			character.wingsuitInflate = suit.transform;
			ScarfCustomLine scarf = Scarf("Wingsuit Scarf", character.transform, material);
			scarf.lengthScale = 1;
			scarf.gameObject.SetActive(false);
			character.wingsuitScarfs = new ScarfCustomLine[] { scarf };
			character.wingsuitParticles = Obj("Wingsuit Particles", suit.transform).AddComponent<ParticleSystem>();
			character.wingsuitSound = Loop("Wingsuit Loop", suit.transform);
			character.wingsuitObjects = new GameObject[] { suit };
			suit.SetActive(false);
		}

		// The speed meter: speed, boost and boost level; the debug menu shows and hides it.
		BoostMeter meter = Obj("Speed Meter", gameplay.transform).AddComponent<BoostMeter>();
		SpeedBarObjects bar = meter.speedBarObjects = new SpeedBarObjects();
		bar.panel = Obj("Speed Bar", meter.transform);
		bar.slider = Obj("Speed Slider", bar.panel.transform).AddComponent<UISlider>();
		bar.boostNeedle = Obj("Boost Needle", bar.panel.transform).AddComponent<UISlider>();
		bar.boostLabel = Label("Boost Level Label", bar.panel.transform, "");
		bar.currentSpeedLabel = Label("Speed Label", bar.panel.transform, "");
		bar.currentSpeedObj = bar.currentSpeedLabel.gameObject;
		bar.speedMin = Label("Speed Min Label", bar.panel.transform, "");
		bar.speedMax = Label("Speed Max Label", bar.panel.transform, "");
		Made<DebugManager>().boostMeter = meter;

		// The wingsuit button: it takes a tap only while GuiGameplay enables its collider.
		GameObject button = gameplay.wingsuitCollider.gameObject;
		button.AddComponent<UIButton>().onClick.Add(new EventDelegate(() => Singleton<Player>.Instance.ToggleWingsuit()));
		gameplay.wingsuitFill = Obj("Wingsuit Fill", button.transform).AddComponent<UISprite>();
		gameplay.wingsuitFlash = Obj("Wingsuit Flash", button.transform).AddComponent<TweenAlpha>();
		gameplay.wingsuitFlash.enabled = false;
		// Charged from 0.3 of the scarf, the warning flash under 0.2, back on the board at 0.1.
		player.wingsuitActivationLength = 0.3f;
		player.wingsuitWarningLength = 0.2f;
		player.wingsuitDeactivationLength = 0.1f;
	}

	// The component of that type in the scene being made.
	static T Made<T>() where T : Component {
		return loading.GetComponentsInChildren<T>(true)[0];
	}

	// A looping sound of one source.
	static LoopingSound Loop(string name, Transform parent) {
		LoopingSound loop = Obj(name, parent).AddComponent<LoopingSound>();
		LoopingSound.Set set = new LoopingSound.Set();
		set.volumeModifier = 1;
		set.volumeWithSpeed = true;
		set.adjustPitch = true;
		AudioSource source = loop.gameObject.AddComponent<AudioSource>();
		source.clip = Blank(name);
		source.loop = true;
		set.sounds = new AudioSource[] { source };
		loop.soundSets = new LoopingSound.Set[] { set };
		return loop;
	}

	// A blank clip a second long.
	static AudioClip Blank(string name) {
		return AudioClip.Create(name, 44100, 1, 44100, false);
	}


	// Every score event the game triggers, its message a key in the localisation file.
	static ScoreEvent[] ScoreEvents() {
		return new ScoreEvent[] {
			Event("proxBackflip", ScoreEvent.Type.Trick, "score_proxBackflip", 150, 0),
			Event("backflip", ScoreEvent.Type.Trick, "score_backflip", 100, 0),
			Event("doubleBackflip", ScoreEvent.Type.Trick, "score_doubleBackflip", 250, 0),
			Event("tripleBackflip", ScoreEvent.Type.Trick, "score_tripleBackflip", 450, 0),
			Event("quadrupleBackflip", ScoreEvent.Type.Trick, "score_quadrupleBackflip", 700, 0),
			Event("rampKicker", ScoreEvent.Type.Trick, "score_rampKicker", 50, 0),
			Event("grindKiss", ScoreEvent.Type.Trick, "score_grindKiss", 50, 0),
			Event("iceSlide", ScoreEvent.Type.Trick, "score_iceSlide", 50, 0),
			Event("grindBoost", ScoreEvent.Type.Trick, "score_grindBoost", 100, 0),
			Event("chasmJump", ScoreEvent.Type.Trick, "score_chasmJump", 200, 0),
			Event("wingsuit", ScoreEvent.Type.Trick, "score_wingsuit", 100, 0),
			Event("wingsuitProx", ScoreEvent.Type.Trick, "score_wingsuitProx", 50, 10),
			Event("wingsuitLoop", ScoreEvent.Type.Trick, "score_wingsuitLoop", 200, 0),
			Event("wingsuitArch", ScoreEvent.Type.Trick, "score_wingsuitArch", 150, 0),
			Event("newDay", ScoreEvent.Type.Event, "score_newDay", 1000, 0)
		};
	}

	static ScoreEvent Event(string id, ScoreEvent.Type type, string message, int score, int increment) {
		ScoreEvent e = new ScoreEvent();
		e.id = id;
		e.name = id;
		e.type = type;
		e.eventMessage = message;
		e.scoreValue = score;
		e.scoreIncrementValue = increment;
		return e;
	}
}
