using System;
using UnityEngine;
using Xunit;
using static TestGame;

// What the rider meets on the hill: a rail ground with its sound and score, tearing its flag;
// then the rules: bounce against crash, the smash, the elder's warning, the chasm rescues and the
// grind's score.
public class HazardTests {
	static GameState state { get { return Singleton<GameStateManager>.Instance.currentGameState; } }
	static Player player { get { return Singleton<Player>.Instance; } }
	static SerializableClasses.StatProfile profile { get { return Singleton<StatsManager>.Instance.statsProfile; } }

	// A steady slope with only the given item on it (by its prefab's name), from just past the
	// hill laid out at the start.
	static void SlopeWith(string prefab) {
		TerrainManager.TerrainZone zone = TerrainManager.Instance.terrainZones[0];
		zone.shapes = new HillShape[] { HillShape.Linear };
		zone.hillWidth = new MinMaxFloat(40, 40);
		zone.hillDrop = new MinMaxFloat(12, 12);
		zone.chasmChance = 0;
		zone.iceChance = 0;
		foreach (Item item in ItemManager.Instance.terrainItems) {
			item.enabled = item.prefabs[0].prefab.name == prefab;
			item.spacingCounter = 0;
		}
		Singleton<ElderManager>.Instance.eldersEnabled = false;
	}

	// An instance of the prefab, put at p.
	static GameObject Put(string prefab, Vector3 p) {
		return ItemPoolManager.Instance.SpawnItem(ItemPoolManager.Instance.itemPools.Find(pool => pool.name == prefab).prefab, p, Quaternion.identity, false, true);
	}

	// The rider's centre above the hill.
	static float height { get { return player.transform.position.y - TerrainManager.GetTerrainHeight(player.transform.position.x); } }

	// From the steady slope, a jump, and a bunting line put on the hill under the rider as it
	// comes down.
	static GrindSurface OntoARail() {
		Func<bool> onSlope = () => TerrainManager.GetKeypoint(player.transform.position.x).shape == HillShape.Linear && player.currentPlayerState == Player.PlayerState.boarding;
		// (once over the crest where it begins)
		WaitFor(onSlope, 15);
		Do("wait 1");
		WaitFor(onSlope, 3);
		// Past the top of the jump, coming down on the rail's height.
		Do("press", "release", "wait 1");
		WaitFor(() => height < 5, 1);
		float x = player.transform.position.x - 2;
		GrindSurface rail = Put("Bunting Line", new Vector3(x, TerrainManager.GetTerrainHeight(x), 0)).GetComponent<GrindSurface>();
		WaitFor(() => player.currentPlayerState == Player.PlayerState.grinding, 1);
		return rail;
	}

	[Fact]
	public void ARiderJumpsOntoARailGrindsItWithItsSoundAndScoreAndTearsItsFlag() {
		Start();
		SlopeWith("Coin");
		Do("press", "release", "wait 2");
		GrindSurface rail = OntoARail();
		Rigidbody2D flag = rail.GetComponentInChildren<Flag>().rigidbody2D;
		// Bent along the hill: its ends at the rail's height above it.
		Assert.Equal(TerrainManager.GetTerrainHeight(rail.end.x) + 2.5f, rail.end.y, 0.01f);
		Assert.Equal(TerrainManager.GetTerrainHeight(rail.start.x) + 2.5f, rail.start.y, 0.01f);
		Assert.Equal(SurfaceMaterial.Metal, player.currentMaterial);
		Assert.Contains("sound Metal Loop", Do("wait 0.1", "screen"));
		WaitFor(() => flag.gravityScale > 0, 2);
		Assert.Contains("sound Flag Rip", Do("screen"));
		Assert.Equal(1, profile._flagsRipped);
		// Twenty metres on the rail score a grind and a boost level.
		WaitFor(() => Singleton<ScoreManager>.Instance.currentTrickPoints > 0, 2);
		Assert.Contains("label Message_0: Grind", Do("wait 0.1", "screen"));
		Assert.Equal(1, player.snowboard.currentBoostLevel);
		WaitFor(() => player.currentPlayerState == Player.PlayerState.boarding, 3);
		Assert.DoesNotContain("sound Metal Loop", Do("wait 0.1", "screen"));
		Assert.Equal(1, profile._buntingLinesGrinded);
		// Torn once: the falling flag meeting the hill tears nothing.
		Assert.Equal(1, profile._flagsRipped);
		Assert.True(profile._metersGrinded >= 20);
		Assert.Equal(GameState.Gameplay, state);
	}

	[Fact]
	public void ARockBouncesARiderInTheAirOnceAndCrashesOneOnTheBoard() {
		Start();
		SlopeWith("Coin");
		Do("press", "release", "wait 2", "press", "release", "wait 0.3");
		GameObject rock = Put("Rock", player.transform.position);
		Do("wait 0.05");
		Assert.Equal(1, profile._rocksBounced);
		Assert.True(player.currentVelocity.y > 0);
		Assert.False(rock.GetComponent<Collider2D>().enabled);
		// The rider flies on over it, and lands.
		WaitFor(() => player.currentPlayerState == Player.PlayerState.boarding, 3);
		Assert.Equal(GameState.Gameplay, state);
		Assert.Equal(0, profile._rocksHit);

		Put("Rock", player.transform.position + Vector3.right);
		Do("wait 0.1");
		Assert.Equal(GameState.GameOver, state);
		Assert.Equal(1, profile._rocksHit);
		Assert.Equal(1, profile._rocksBounced);
		Assert.Contains("label Game Over Message: You hit a rock!", Do("screen"));
	}

	[Fact]
	public void ARockBreaksInTheSonicBoomAndTheRideGoesOn() {
		Start();
		SlopeWith("Coin");
		Do("press", "release", "wait 2");
		player.SonicBoom(1);
		Do("wait 0.1");
		Assert.True(player.sonicBoomActive);
		GameObject rock = Put("Rock", player.transform.position + Vector3.right);
		string smash = Do("wait 0.1", "screen");
		Assert.False(rock.activeSelf);
		Assert.Contains("sound Rock Smash", smash);
		Assert.Equal(1, profile._rocksSmashed);
		Assert.Equal(0, profile._rocksHit);
		Assert.Equal(GameState.Gameplay, state);
		Assert.Equal(Player.PlayerState.boarding, player.currentPlayerState);
	}

	[Fact]
	public void TheElderChasesWithItsWarningUntilHeFallsBehind() {
		Start();
		SlopeWith("Coin");
		Singleton<ElderManager>.Instance.eldersEnabled = true;
		Assert.DoesNotContain("Elder Warning", Do("press", "release", "wait 2", "screen"));
		WaitFor(() => Singleton<ElderManager>.Instance.elderChasing, 30);
		Assert.Contains("label Elder Warning Label: The elder is coming!", Do("wait 0.1", "screen"));
		// Left far behind, he gives up, and the warning goes.
		Singleton<ElderManager>.Instance.elder.transform.position -= Vector3.right * 200;
		Assert.DoesNotContain("Elder Warning", Do("wait 0.1", "screen"));
		Assert.Equal(Elder.State.escaped, Singleton<ElderManager>.Instance.elder.state);
		Assert.Equal(GameState.Gameplay, state);
	}

	// The next chasm ahead of the rider that has its fog (its trigger) in place.
	static Keypoint ChasmAhead() {
		Predicate<Keypoint> ahead = k => k.isChasm && k.start > player.transform.position.x + 5;
		Func<GameObject> fog = () => ItemPoolManager.Instance.itemPools.Find(pool => pool.name == "Chasm Fog").instances.Find(o => o.activeSelf && o.transform.position.x > TerrainManager.keypoints.list.Find(ahead).start);
		WaitFor(() => TerrainManager.keypoints.list.Exists(ahead) && fog() != null, 10);
		return TerrainManager.keypoints.list.Find(ahead);
	}

	static void MoveRider(Vector3 p) {
		player.transform.position = p;
		player.currentPosition = p;
		player.previousPosition = p;
	}

	[Fact]
	public void ARescueCarriesTheRiderOverAChasmUntilNoneIsLeftAndThenTheChasmEndsTheRun() {
		Start();
		SlopeWith("Coin");
		TerrainManager.Instance.terrainZones[0].chasmChance = 1;
		Assert.Equal(1, Singleton<CharacterManager>.Instance.currentCharacterStats.chasmRescues);
		Do("press", "release");
		// Set down on the hill just before the edge, barely moving.
		Keypoint chasm = ChasmAhead();
		MoveRider(new Vector3(chasm.start - 2, TerrainManager.GetTerrainHeight(chasm.start - 2) + 1, 0));
		player.snowboard.customPlayerSpeed = 2;
		WaitFor(() => player.teleporting, 3);
		Assert.Equal(0, Singleton<CharacterManager>.Instance.currentCharacterStats.chasmRescues);
		Assert.Contains("sound HoverJump", Do("wait 1.1", "screen"));
		// Set down past the far side, still riding.
		WaitFor(() => !player.teleporting, 3);
		Assert.True(player.transform.position.x > chasm.endPoint.x);
		// A moment later, still riding on his board.
		Do("wait 0.5");
		Assert.Equal(GameState.Gameplay, state);
		Assert.Contains(player.currentPlayerState, new[] { Player.PlayerState.boarding, Player.PlayerState.jumping });

		// Down into the next one: none left, so no rescue, and the run ends.
		chasm = ChasmAhead();
		MoveRider(new Vector3(chasm.centerPoint.x, Mathf.Min(chasm.startPoint.y, chasm.endPoint.y) - 5, 0));
		Do("wait 0.1");
		Assert.Equal(GameState.GameOver, state);
		Assert.False(player.teleporting);
		Assert.Equal(2, Singleton<StatsManager>.Instance.currentRun.chasmsFallenIn);
		Assert.Contains("label Game Over Message: You fell into a chasm!", Do("wait 1.1", "screen"));
	}

	[Fact]
	public void AGrindLeftBeforeItsDistanceScoresNothing() {
		Start();
		SlopeWith("Coin");
		Do("press", "release", "wait 2");
		OntoARail();
		// Off the rail with a jump, short of the twenty metres: nothing scored in the air after it.
		Do("wait 0.3", "press", "release", "wait 0.1");
		Assert.Equal(Player.PlayerState.jumping, player.currentPlayerState);
		Do("wait 0.5");
		Assert.Equal(Player.PlayerState.jumping, player.currentPlayerState);
		Assert.Equal(0, Singleton<ScoreManager>.Instance.currentTrickPoints);
		Assert.Equal(0, player.snowboard.currentBoostLevel);
		Assert.DoesNotContain("Grind", Do("screen"));
	}
}
