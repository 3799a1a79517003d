using System.Linq;
using UnityEngine;

// What the rider meets on the hill besides pickups: the rocks that bounce, smash or crash, the
// chasm rescue, the rails (bunting lines with flags, and roofs), the ice's sound, a hand-made
// stretch of hill, the elder, llamas and birds, the shadows, and the difficulty rising along a run.
public static partial class GameScene {
	const int grindLayer = 9;
	const float railLength = 30, railHeight = 2.5f;

	static void Hazards() {
		Player player = Made<Player>();
		ItemManager items = Made<ItemManager>();
		GuiGameOver gameOver = Made<GuiGameOver>();

		// Sheet 1 holds the items' sprites, sheet 2 the shadows.
		SpriteManager sprites = Made<SpriteManager>();
		sprites.sheets = sprites.sheets.Append(Obj("Sprite Sheet 1", sprites.transform).AddComponent<SpriteController>()).Append(Obj("Sprite Sheet 2", sprites.transform).AddComponent<SpriteController>()).ToArray();
		ShadowManager shadows = Manager<ShadowManager>();
		shadows.shadowLength = 0.6f;
		shadows.shadowDirection = 0.3f;
		foreach (Character character in Made<CharacterManager>().characters) {
			character.boardingSprite.gameObject.AddComponent<SpriteShadowFlat>().followRayHit = true;
		}

		// The rider's first character is rescued from one chasm a run.
		Made<CharacterManager>().characters[0].characterStats.chasmRescues = 1;

		// A rock bounces the rider off from the air, breaks in the sonic boom, and ends the run
		// otherwise.
		GameObject rock = items.terrainItems[rockItem].prefabs[0].prefab;
		Obstacle obstacle = rock.GetComponent<Obstacle>();
		obstacle.bounceable = true;
		obstacle.smashable = true;
		obstacle.bounceSound = "Rock Bounce";
		obstacle.smashSound = "Rock Smash";
		obstacle.bounceStat.stat = "rocksBounced";
		obstacle.smashStat.stat = "rocksSmashed";
		Shadowed(rock, new Vector2(1.6f, 1.6f));

		// Rails: a bunting line with a flag the grind tears, and a slate roof, each bent along the
		// hill; none near a chasm, no rock under them.
		player.snowboard.grindBoostDistance = 20;
		player.grindLayerMask = 1 << grindLayer;
		GameObject bunting = Rail("Bunting Line", "buntingLinesGrinded");
		GameObject pole = Obj("Flag Pole", bunting.transform, new Vector3(railLength / 2, 0, 0));
		Warped(pole, false);
		GameObject flagObj = Obj("Flag", pole.transform, new Vector3(0, railHeight + 1.5f, 0));
		flagObj.AddComponent<Rigidbody2D>();
		flagObj.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
		flagObj.GetComponent<BoxCollider2D>().isTrigger = true;
		flagObj.AddComponent<Flag>().flagStat.stat = "flagsRipped";
		GameObject roof = Rail("Roof", "roofsGrinded");
		roof.tag = "Roof";
		Item rails = NewItem(bunting, Vector3.zero);
		rails.prefabs = rails.prefabs.Append(new Item.PrefabEntry()).ToArray();
		rails.prefabs[1].prefab = roof;
		rails.rotateType = Item.RotateType.ControlsOwnRotation;
		rails.startClearance = 40;
		rails.chasmClearance = railLength + 5;
		rails.useSpacing = new MinRangeInt(30, 20);
		Item.ExcludeEntry noRocks = new Item.ExcludeEntry();
		noRocks.pointsBefore = 2;
		noRocks.pointsAfter = (int)(railLength / items.itemSpacing) + 2;
		noRocks.items = 1 << rockItem;
		rails.itemsToExclude = new Item.ExcludeEntry[] { noRocks };

		// Llamas graze and birds perch on the hill until the rider passes.
		GameObject llamas = Prefab("Llamas", 2);
		llamas.AddComponent<BoxCollider2D>().size = new Vector2(4, 6);
		llamas.GetComponent<BoxCollider2D>().isTrigger = true;
		llamas.AddComponent<Llamas>();
		Shadowed(llamas, new Vector2(3, 2));
		Item herd = NewItem(llamas, new Vector3(0, 1, 0));
		herd.startClearance = 20;
		herd.useSpacing = new MinRangeInt(40, 40);
		GameObject birds = Prefab("Birds", 2);
		birds.AddComponent<BoxCollider2D>().size = new Vector2(6, 8);
		birds.GetComponent<BoxCollider2D>().isTrigger = true;
		Birds flock = birds.AddComponent<Birds>();
		flock.flySpeed = 15;
		flock.spookStat.stat = "birdsSpooked";
		Shadowed(birds, new Vector2(1, 1));
		Item perch = NewItem(birds, new Vector3(0, 0.5f, 0));
		perch.startClearance = 30;
		perch.useSpacing = new MinRangeInt(30, 40);
		items.terrainItems = items.terrainItems.Concat(new Item[] { rails, herd, perch }).ToArray();

		// Obstacles come closer together over the first 3000 m.
		DifficultyManager difficulty = Manager<DifficultyManager>();
		difficulty.obstacleSpacingStart = new MinMaxFloat(25, 45);
		difficulty.obstacleSpacingEnd = new MinMaxFloat(8, 16);
		difficulty.distanceRange = 3000;

		// The board's sound on ice, on a rail and on a roof.
		PlayerSounds sounds = Made<PlayerSounds>();
		sounds.surfaceSounds = sounds.surfaceSounds.Append(Surface("Ice", SurfaceMaterial.Ice, sounds.transform)).Append(Surface("Metal", SurfaceMaterial.Metal, sounds.transform)).Append(Surface("Slate", SurfaceMaterial.Slate, sounds.transform)).ToArray();

		// A hand-made stretch: a run-in, a chasm with its kicker, and a long landing slope.
		CustomSequence gap = new CustomSequence();
		gap.sequenceName = "Big Gap";
		gap.keypoints = new Keypoint[] {
			Hill(new Vector2(0, 0), new Vector2(40, -12), HillShape.SineInOut),
			Hill(new Vector2(40, -12), new Vector2(54, -14), HillShape.Linear),
			Hill(new Vector2(54, -14), new Vector2(120, -40), HillShape.QuadInOut)
		};
		gap.keypoints[1].isChasm = true;
		gap.keypoints[1].chasmHasRamp = true;
		gap.keypoints[1].chasmHasWarningSign = true;
		gap.keypoints[1].chasmWarningSignDistance = 15;
		Made<TerrainManager>().customSequences = new CustomSequence[] { gap };
		GuiGameplay gameplay = Made<GuiGameplay>();

		// The elder: it chases from 300 m on, faster than the rider on the board, shows the gameplay
		// screen's warning, and ends the run on contact.
		GameObject elderObj = Obj("Elder");
		elderObj.tag = "Elder";
		elderObj.AddComponent<BoxCollider2D>().size = new Vector2(2, 3);
		elderObj.GetComponent<BoxCollider2D>().isTrigger = true;
		Elder elder = elderObj.AddComponent<Elder>();
		elder.elderSpeed = 40;
		Shadowed(elderObj, new Vector2(2, 3));
		elderObj.SetActive(false);
		ElderManager elders = Made<ElderManager>();
		elders.elder = elder;
		elders.firstElderInsert = 300;
		Label("Elder Warning Label", gameplay.elderSprite.transform, "The elder is coming!");
		gameOver.gameOverMessages = gameOver.gameOverMessages.Append(Message("elder", "The elder caught you!")).ToArray();
	}

	// A rail prefab on the grind layer: a bar railLength long, railHeight above the hill, whose mesh
	// and edge path WarpToTerrain bends along the hill when it is placed.
	static GameObject Rail(string name, string stat) {
		GameObject rail = Prefab(name, 2);
		rail.layer = grindLayer;
		Mesh bar = new Mesh();
		bar.vertices = new Vector3[] { new Vector3(0, railHeight, 0), new Vector3(railLength, railHeight, 0), new Vector3(railLength, railHeight - 0.2f, 0), new Vector3(0, railHeight - 0.2f, 0) };
		bar.triangles = new int[] { 0, 1, 2, 0, 2, 3 };
		bar.name = name;
		Vector2[] path = new Vector2[(int)railLength / 2 + 1];
		for (int i = 0; i < path.Length; i++) {
			path[i] = new Vector2(i * 2, railHeight);
		}
		rail.AddComponent<EdgeCollider2D>().points = path;
		Warped(rail, true).referenceMesh = bar;
		GrindSurface surface = rail.AddComponent<GrindSurface>();
		surface.grindStat.stat = stat;
		surface.distanceStat.stat = "metersGrinded";
		return rail;
	}

	// Bent (or only set) onto the hill each time it is placed.
	static WarpToTerrain Warped(GameObject obj, bool collider) {
		obj.AddComponent<MeshFilter>();
		obj.AddComponent<MeshRenderer>();
		WarpToTerrain warp = obj.AddComponent<WarpToTerrain>();
		warp.referenceMesh = Quad();
		warp.warpCollider = collider;
		warp.checkEveryVert = true;
		warp.warpOnEnable = true;
		return warp;
	}

	// A blank item sprite with a shadow.
	static void Shadowed(GameObject obj, Vector2 size) {
		Sprite(obj, size, true).sheetNumber = 1;
		obj.AddComponent<SpriteShadowFlat>();
	}

	static Keypoint Hill(Vector2 start, Vector2 end, HillShape shape) {
		Keypoint k = new Keypoint();
		k.startPoint = start;
		k.endPoint = end;
		k.shape = shape;
		return k;
	}

	static PlayerSounds.SurfaceSound Surface(string name, SurfaceMaterial material, Transform parent) {
		PlayerSounds.SurfaceSound sound = new PlayerSounds.SurfaceSound();
		sound.name = name;
		sound.material = material;
		sound.loopingSound = Loop(name + " Loop", parent);
		return sound;
	}
}
