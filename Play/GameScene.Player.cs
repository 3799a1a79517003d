/*
 * Builds the player in code. Rider creates the Player object with a kinematic body and both
 * movement scripts, with only the snowboard one enabled, and fills the references Player reads. It
 * then adds a child that carries the collider and both characters' sprite trees, and hangs the
 * sonic boom, pulse, glow flare and scarf off the Player. The crash board and its spray are built
 * as separate, inactive objects. Character, Sprite, Scarf and Quad are helpers that Rider calls.
 * The scarf hangs from the first character's head, so Character must run before Scarf.
 */
using UnityEngine;

// The rider: Player with its two movement scripts, the turning part (rotateTrans) with its
// collider and the characters' sprites, the thrown board, and the player effects.
public static partial class GameScene {

	static void Rider() {
		GameObject playerObj = Obj("Player");
		playerObj.tag = "Player";
		playerObj.transform.position = riderStart;
		Rigidbody2D body = playerObj.AddComponent<Rigidbody2D>();
		// A kinematic body is moved by script rather than by physics, so the gravity scale of 2
		// has effect only while isKinematic is off.
		body.isKinematic = true;
		body.gravityScale = 2;
		Player player = playerObj.AddComponent<Player>();
		MovementSnowboard snowboard = playerObj.AddComponent<MovementSnowboard>();
		MovementWingsuit wingsuit = playerObj.AddComponent<MovementWingsuit>();
		// Disabled at the start, so only the snowboard movement runs at first.
		wingsuit.enabled = false;
		player.snowboard = snowboard;
		player.wingsuit = wingsuit;
		// A mask with only the terrain layer's bit set; for a terrainLayer of 8 this is 1 << 8 =
		// 256.
		player.terrainLayerMask = 1 << terrainLayer;
		// A curve from (0,0) to (1,1) that starts and ends slowly, with zero slope at both ends.
		player.teleportEaseCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
		player.chasmRescueColor = new Color(1, 0.8f, 0.2f, 1);

		GameObject rotate = Obj("Rider", playerObj.transform);
		// The child carries the same tag, so both objects answer to "Player"; its 1 by 2 box is
		// the only collider built on the player's hierarchy.
		rotate.tag = "Player";
		rotate.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
		player.rotateTrans = rotate.transform;

		CharacterManager characters = Manager<CharacterManager>();
		// Both characters hang under the same turning child; the last argument is each one's
		// unlock level, 1 for Rider and 3 for Izel.
		characters.characters = new Character[] {
			Character("Rider", rotate.transform, 1),
			Character("Izel", rotate.transform, 3)
		};

		GameObject boom = Obj("Sonic Boom", playerObj.transform);
		player.sonicBoomTrans = boom.transform;
		player.sonicBoomSprite = Sprite(boom, new Vector2(4, 3), true);
		// Alpha 0 keeps the boom invisible until its tint changes; it is the only sprite here
		// built with autoInit set to true.
		player.sonicBoomSprite.colorTint = new Color(1, 1, 1, 0);
		GameObject pulse = Obj("Player Pulse", playerObj.transform);
		player.pulse = pulse.AddComponent<Pulse>();
		// Built inactive, so the Pulse script does not run until the object is switched on.
		pulse.SetActive(false);

		// The board thrown off in a crash, and its spray.
		GameObject spray = Obj("BoardParticles");
		// The board and its spray have no parent, so they move apart from the player; the board
		// gets its own non-kinematic body and a thin 2 by 0.3 box.
		GameObject board = Obj("Board");
		board.AddComponent<Rigidbody2D>().gravityScale = 2;
		board.AddComponent<BoxCollider2D>().size = new Vector2(2, 0.3f);
		board.AddComponent<Snowboard>().boardParticles = spray.AddComponent<ParticleSystem>();
		board.SetActive(false);
		player.boardObj = board;

		// The rider's glow (six slots: 3 scarves, 4 wingsuit, 5 chasm rescue) and its scarf.
		PlayerColor color = Manager<PlayerColor>();
		color.playerMaterial = new Material(Shader.Find("Player"));
		color.colorRequests = new PlayerColor.ColorRequest[6];
		GameObject flare = Obj("Glow Flare", playerObj.transform);
		// The flare draws the square from Quad, which spans -1 to 1 on both axes.
		flare.AddComponent<MeshFilter>().sharedMesh = Quad();
		color.glowFlare = flare.AddComponent<VertexColorGlobal>();

		// characters[0] is Rider, so the only scarf follows Rider's head and shares the material
		// just made for PlayerColor; Izel gets no scarf.
		Manager<PlayerScarfs>().scarfs = new ScarfCustomLine[] { Scarf("Scarf", characters.characters[0].sprites.headTrans, color.playerMaterial) };
	}

	// A scarf on parent, in the player's material.
	static ScarfCustomLine Scarf(string name, Transform parent, Material material) {
		ScarfCustomLine scarf = Obj(name, parent).AddComponent<ScarfCustomLine>();
		scarf.scarfName = name + " Line";
		scarf.scarfJointResolution = 4;
		scarf.scarfLength = 3;
		scarf.startThickness = 0.3f;
		scarf.endThickness = 0.1f;
		scarf.playerMaterial = material;
		scarf.uvScale = new Vector2(1, 1);
		scarf.flutterHeight = 30;
		scarf.flutterSpeed = 10;
		// The scarf names its own object as the attached one, so it follows the head it was
		// parented to.
		scarf.attachedObject = scarf.transform;
		return scarf;
	}

	// One playable character: its tuning and its sprites (board, body, head, leg).
	static Character Character(string name, Transform parent, int unlockLevel) {
		GameObject obj = Obj(name, parent);
		Character character = obj.AddComponent<Character>();
		CharacterStats stats = new CharacterStats();
		stats.badgeSpriteName = name + " Badge";
		stats.unlockLevel = unlockLevel;
		stats.speedLimit = new MinMaxFloat(10, 50);
		stats.sonicBoomSize = new Vector3(4, 3, 1);
		stats.jumpStrength = 14;
		stats.canDoubleJump = true;
		// Half a turn a second per unit: a whole backflip takes about a second.
		stats.backflipSpeed = 2;
		stats.unwindSpeed = 4;
		stats.landingTargetSize = 35;
		stats.flippingAirDrag = 0.1f;
		character.characterStats = stats;

		// The board sits 0.9 below the character's origin and the leg 0.5 below; the head is a
		// child of the torso, 0.7 above it, so it moves with the torso.
		GameObject board = Obj("Board Sprite", obj.transform, new Vector3(0, -0.9f, 0));
		GameObject torso = Obj("Torso", obj.transform);
		GameObject head = Obj("Head", torso.transform, new Vector3(0, 0.7f, 0));
		GameObject leg = Obj("Leg", obj.transform, new Vector3(0, -0.5f, 0));
		character.boardingSprite = Sprite(board, new Vector2(2, 2), false);
		PlayerSprites sprites = obj.AddComponent<PlayerSprites>();
		// The boarding sprite is both the character's own field and the first of the four sprites,
		// in the order board, torso, head, leg.
		sprites.sprites = new SpriteInstance[] { character.boardingSprite, Sprite(torso, new Vector2(1, 1.2f), false), Sprite(head, new Vector2(0.8f, 0.8f), false), Sprite(leg, new Vector2(0.8f, 0.8f), false) };
		sprites.headTrans = head.transform;
		sprites.legTrans = leg.transform;
		// The parent passed in is the turning child, so playerTrans points there, not at the
		// Player object.
		sprites.playerTrans = parent;
		character.sprites = sprites;
		return character;
	}

	// A blank sprite on the rider's sheet.
	static SpriteInstance Sprite(GameObject obj, Vector2 size, bool autoInit) {
		SpriteInstance sprite = obj.AddComponent<SpriteInstance>();
		sprite.planeSize = size;
		sprite.autoInit = autoInit;
		return sprite;
	}

	/// <summary>
	/// A 2 by 2 square centred on the origin.
	/// </summary>
	static Mesh Quad() {
		Mesh mesh = new Mesh();
		// Corners run clockwise from the top left as seen from the -z side, the side Unity treats
		// as the front; triangles 0-1-2 and 0-2-3 cover the square, and no UVs or normals are set.
		mesh.vertices = new Vector3[] { new Vector3(-1, 1, 0), new Vector3(1, 1, 0), new Vector3(1, -1, 0), new Vector3(-1, -1, 0) };
		mesh.triangles = new int[] { 0, 1, 2, 0, 2, 3 };
		return mesh;
	}
}
