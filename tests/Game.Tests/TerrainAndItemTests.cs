using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Options;
using UnityEngine;
using Xunit;
using static TestGame;

// The rules the ride rests on: the hill laid out ahead of the camera and its collider, the items
// placed along it, the pickups and power-ups, and the character choice.
public class TerrainAndItemTests {
	static Player player { get { return Singleton<Player>.Instance; } }
	static List<Keypoint> keypoints { get { return TerrainManager.keypoints.list; } }
	static Bounds view { get { return Singleton<CameraScript>.Instance.cameraBounds; } }

	static StatsManager.RunStats run { get { return Singleton<StatsManager>.Instance.currentRun; } }
	static SerializableClasses.StatProfile profile { get { return Singleton<StatsManager>.Instance.statsProfile; } }

	static bool Has(List<Vector3> placed, Vector3 at) {
		return placed.Exists(p => (p - at).magnitude < 0.01f);
	}

	// Rides untouched (through the rocks, carried over the chasms it falls into, hopping on again
	// where it comes to sit) until done says so or the time is up; done looks at each step.
	static void RideSafely(float seconds, Func<bool> done) {
		Do("press", "release");
		player.invincible = true;
		Singleton<ElderManager>.Instance.eldersEnabled = false;
		Singleton<CharacterManager>.Instance.currentCharacterStats.chasmRescues = 1000;
		for (float t = 0; t < seconds; t += 0.25f) {
			Do("wait 0.25");
			if (player.currentPlayerState == Player.PlayerState.sitting) Do("press", "release");
			if (done()) return;
		}
	}

	// The hill laid out far ahead at once (nothing is dropped either), as meshWidth says.
	static void LayOutFarAhead() {
		TerrainManager.Instance.meshWidth = 600;
		Do("wait 0.1");
	}

	[Fact]
	public void TheHillIsGeneratedAheadOfTheViewAndDroppedBehindIt() {
		Start();
		TerrainManager terrain = TerrainManager.Instance;
		EdgeCollider2D edge = Singleton<MeshGenerator>.Instance.GetComponent<EdgeCollider2D>();
		RideSafely(15, () => {
			// (The hill is laid out before the camera moves in a frame, which allows one frame's move.)
			float ahead = view.max.x + terrain.meshWidth + ItemManager.Instance.maxSpawnAheadOffset;
			float behind = view.min.x - terrain.meshWidth;
			// Unbroken from the first keypoint to the last, past what is needed ahead.
			for (int i = 1; i < keypoints.Count; i++) Assert.Equal(keypoints[i - 1].endPoint, keypoints[i].startPoint);
			Assert.True(keypoints[keypoints.Count - 1].endPoint.x >= ahead - 1);
			// Behind, only what reaches into the kept width is left.
			Assert.True(keypoints[0].endPoint.x >= behind - 1);
			Assert.True(keypoints[0].start <= Mathf.Max(behind, terrain.startPoint.x));
			// The collider is rebuilt to run over the same stretch.
			Assert.Equal(keypoints[0].startPoint, edge.points[0]);
			Assert.Equal(keypoints[keypoints.Count - 1].endPoint, edge.points[edge.points.Length - 1]);
			return false;
		});
		Assert.True(keypoints[0].start > terrain.startPoint.x + 100);
	}

	[Fact]
	public void TheHillFollowsItsZoneWithChasmsOnlyPastTheSafeStartAndIceColouredInTheMesh() {
		Start();
		TerrainManager terrain = TerrainManager.Instance;
		TerrainManager.TerrainZone zone = terrain.terrainZones[0];
		// Past the safe start, every chance taken: a chasm wherever it may be, ice on each hill.
		zone.chasmChance = 1;
		zone.iceChance = 1;
		LayOutFarAhead();

		Assert.Equal(terrain.startPoint, keypoints[0].startPoint);
		Assert.Contains(keypoints, k => k.isChasm);
		Assert.Contains(keypoints, k => IceZone.Contains(k.centerPoint.x));
		for (int i = 0; i < keypoints.Count; i++) {
			Keypoint k = keypoints[i];
			if (k.isChasm) {
				Assert.True(k.start >= terrain.startPoint.x + terrain.safeStartDistance);
				Assert.InRange(k.width, zone.chasmWidth.min, zone.chasmWidth.max);
				Assert.InRange(-k.height, zone.chasmDrop.min, zone.chasmDrop.max);
				// A hill on each side
				Assert.False(keypoints[i - 1].isChasm);
				Assert.False(i + 1 < keypoints.Count && keypoints[i + 1].isChasm);
				Assert.False(IceZone.Contains(k.centerPoint.x));
			} else {
				Assert.Contains(k.shape, zone.shapes);
				Assert.InRange(k.width, zone.hillWidth.min, zone.hillWidth.max);
				Assert.InRange(-k.height, zone.hillDrop.min, zone.hillDrop.max);
				if (k.start < terrain.startPoint.x + terrain.safeStartDistance) Assert.False(IceZone.Contains(k.centerPoint.x));
			}
		}
		// The mesh is white snow but on the ice.
		MeshGenerator mesh = Singleton<MeshGenerator>.Instance;
		Vector3[] vertices = mesh.GetComponent<MeshFilter>().sharedMesh.vertices;
		Color[] colors = mesh.GetComponent<MeshFilter>().sharedMesh.colors;
		for (int v = 0; v < vertices.Length; v++) {
			Assert.Equal(IceZone.Contains(vertices[v].x) ? mesh.iceColor : mesh.snowColor, colors[v]);
		}
	}

	[Fact]
	public void TheHeightKeypointAndChasmQueriesAgreeWithTheBuiltCollider() {
		Start();
		LayOutFarAhead();
		float meshHeight = Singleton<MeshGenerator>.Instance.meshHeight;
		Keypoint first = keypoints[0];
		Keypoint last = keypoints[keypoints.Count - 1];
		Assert.Contains(keypoints, k => k.isChasm);

		for (float x = first.start + 0.25f; x < last.endPoint.x; x += 0.5f) {
			int i = TerrainManager.InKeypoint(x);
			Keypoint k = keypoints[i];
			Assert.True(x >= k.start && x < k.endPoint.x);
			Assert.Equal(k.isChasm, TerrainManager.InChasm(x, 0));
			// A ray down onto the collider meets the ground that the keypoints give.
			float height = TerrainManager.GetTerrainHeight(x);
			Vector2 above = new Vector2(x, height + 1);
			TerrainInfo ground = TerrainManager.GetTerrainBelow(above);
			TerrainInfo ray = TerrainManager.GetTerrainBelowRay(above);
			Assert.True(ground.found && ray.found);
			Assert.Equal(ground.position.y, ray.position.y, 0.05f);
			Assert.Equal(ground.height, ray.height, 0.05f);
			if (k.isChasm) {
				Assert.Equal(Mathf.Lerp(k.startPoint.y, k.endPoint.y, (x - k.start) / k.width) - meshHeight, ray.position.y, 0.05f);
			} else {
				Assert.Equal(height, ray.position.y, 0.05f);
				Assert.Equal(ground.angle, ray.angle, 3f);
			}
		}
		// Near a chasm counts with the clearance on either side.
		Keypoint chasm = keypoints.Find(k => k.isChasm);
		Assert.False(TerrainManager.InChasm(chasm.start - 5, 4));
		Assert.True(TerrainManager.InChasm(chasm.start - 3, 4));
		Assert.True(TerrainManager.InChasm(chasm.endPoint.x + 3, 4));
		// Off either end there is no terrain.
		foreach (float x in new float[] { first.start - 1, last.endPoint.x + 1 }) {
			Assert.Equal(-1, TerrainManager.InKeypoint(x));
			Assert.True(float.IsNaN(TerrainManager.GetTerrainHeight(x)));
			Assert.Equal(0, TerrainManager.GetKeypoint(x).width);
			Assert.False(TerrainManager.GetTerrainBelow(new Vector2(x, 0)).found);
		}
	}

	static Item coin { get { return ItemManager.Instance.terrainItems[ItemManager.Instance.coin.index]; } }
	static Item rock { get { return Array.Find(ItemManager.Instance.terrainItems, item => item.isObstacle); } }

	// Notes the newly placed items, each of which must sit at its offset above the hill.
	static void Note(string prefab, Item item, List<Vector3> seen) {
		foreach (Vector3 p in Placed(prefab)) {
			// (Coins in a pattern sit in its shape.)
			if (Has(seen, p) || TerrainManager.GetKeypoint(p.x).hasPatterns) continue;
			Assert.Equal(TerrainManager.GetTerrainHeight(p.x) + item.placements[0].position.min.y, p.y, 0.001f);
			seen.Add(p);
		}
	}

	[Fact]
	public void AZoneChangeReplacesOnlyTheHillThatNoItemHasReachedYet() {
		Start();
		TerrainManager terrain = TerrainManager.Instance;
		TerrainManager.TerrainZone straight = new TerrainManager.TerrainZone();
		straight.shapes = new HillShape[] { HillShape.Linear };
		straight.chasmChance = 0;
		terrain.terrainZones = new TerrainManager.TerrainZone[] { terrain.terrainZones[0], straight };
		List<Vector3> coins = new List<Vector3>();
		List<Vector3> rocks = new List<Vector3>();
		NoPickups();
		RideSafely(3, () => false);
		// The items have been worked out up to meshWidth past the view (less the last frame's move).
		float reached = view.max.x + terrain.meshWidth - 1;
		List<Keypoint> before = new List<Keypoint>(keypoints);

		terrain.ChangeTerrainZone(1);
		// What the items reached stays, and the straight hill follows on from it.
		Assert.Equal(before.GetRange(0, keypoints.Count), keypoints);
		Assert.True(before.FindIndex(k => k.start < reached && !keypoints.Contains(k)) < 0);
		Keypoint last = keypoints[keypoints.Count - 1];
		// The items are worked out on the new hill.
		RideSafely(15, () => {
			Assert.DoesNotContain(keypoints, k => k.start >= last.endPoint.x && k.shape != HillShape.Linear);
			Note("Coin", coin, coins);
			Note("Rock", rock, rocks);
			return false;
		});
		Assert.True(player.transform.position.x > last.endPoint.x + 50);
	}

	[Fact]
	public void ItemsSitOnTheHillAndObstaclesKeepTheirSpacingAndClearances() {
		Start();
		ItemManager items = ItemManager.Instance;
		List<Vector3> coins = new List<Vector3>();
		List<Vector3> rocks = new List<Vector3>();
		List<Keypoint> chasms = new List<Keypoint>();
		NoPickups();
		RideSafely(45, () => {
			chasms.AddRange(keypoints.FindAll(k => k.isChasm && !chasms.Contains(k)));
			Note("Coin", coin, coins);
			Note("Rock", rock, rocks);
			return false;
		});

		Assert.True(rocks.Count >= 4 && coins.Count >= 10 && chasms.Count >= 2);
		rocks.Sort((a, b) => a.x.CompareTo(b.x));
		Item.ExcludeEntry noCoins = rock.itemsToExclude[0];
		for (int i = 0; i < rocks.Count; i++) {
			float x = rocks[i].x;
			Assert.True(x > rock.startClearance);
			Assert.DoesNotContain(chasms, k => x >= k.start - rock.chasmClearance && x <= k.endPoint.x + rock.chasmClearance);
			Assert.DoesNotContain(coins, c => c.x >= x - noCoins.pointsBefore * items.itemSpacing && c.x <= x + noCoins.pointsAfter * items.itemSpacing);
			// At least the shortest spacing of points between two rocks.
			if (i > 0) Assert.True(x - rocks[i - 1].x > rock.useSpacing.min * items.itemSpacing);
		}
		foreach (Vector3 c in coins) {
			Assert.True(c.x > coin.startClearance);
			Assert.DoesNotContain(chasms, k => c.x >= k.start - coin.chasmClearance && c.x <= k.endPoint.x + coin.chasmClearance);
		}
	}

	[Fact]
	public void CoinPatternsLieInTheirShapeWithNoRockNearThem() {
		Start();
		NoPickups();
		TerrainManager.Instance.terrainZones[0].patternChance = 1;
		List<Vector3> coins = new List<Vector3>();
		List<Vector3> rocks = new List<Vector3>();
		List<Keypoint> passed = new List<Keypoint>();
		RideSafely(30, () => {
			coins.AddRange(Placed("Coin").Where(c => !coins.Contains(c)));
			rocks.AddRange(Placed("Rock").Where(r => !rocks.Contains(r)));
			passed.AddRange(keypoints.FindAll(k => k.hasPatterns && k.start + 40 < player.transform.position.x && !passed.Contains(k)));
			return false;
		});
		// The coins of each pattern passed are there, in its shape relative to the hill's start (x, y).
		Assert.True(passed.Count >= 3);
		foreach (Keypoint k in passed) {
			float[,] shape = k.itemPatterns.category == ItemPattern.Preset.Category.Small
				? new float[,] { { 4, 1.5f }, { 6, 2.427f }, { 8, 3.263f }, { 10, 3.927f }, { 12, 4.353f }, { 14, 4.5f } }
				: new float[,] { { 8, 6 }, { 6, 4 }, { 8, 4 }, { 10, 4 }, { 8, 2 } };
			for (int i = 0; i < shape.GetLength(0); i++) {
				Vector2 at = k.startPoint + new Vector2(shape[i, 0], shape[i, 1]);
				Assert.Contains(coins, c => ((Vector2)c - at).magnitude < 0.01f);
			}
			// No rock within the pattern coins' clearance.
			Item.ExcludeEntry clearance = ItemManager.Instance.terrainItems[ItemManager.Instance.itemPatternPresets[0].patterns[0].item.index].itemsToExclude[0];
			float reach = clearance.pointsBefore * ItemManager.Instance.itemSpacing;
			Assert.DoesNotContain(rocks, r => r.x > k.start + shape[1, 0] - reach && r.x < k.start + shape[shape.GetLength(0) - 1, 0] + reach);
		}
	}

	[Fact]
	public void AChasmGetsItsWallsSignRampAndFogWhenThePointsReachIt() {
		Start();
		TerrainManager.Instance.terrainZones[0].chasmChance = 1;
		Predicate<Keypoint> inView = k => k.isChasm && k.endPoint.x < view.max.x - 2;
		RideSafely(20, () => keypoints.Exists(inView));
		Keypoint chasm = keypoints.Find(inView);

		Assert.True(Has(Placed("Chasm Left"), chasm.startPoint));
		Assert.True(Has(Placed("Chasm Right"), chasm.endPoint));
		Assert.Equal(chasm.chasmHasRamp, Has(Placed("Ramp"), chasm.startPoint));
		Vector3 sign = (Vector3)chasm.startPoint + Vector3.right * -chasm.chasmWarningSignDistance + Vector3.up;
		Assert.Equal(chasm.chasmHasWarningSign, Has(Placed("Warning Sign"), sign));
		// The fog sits below the lower edge, and its trigger spans the chasm.
		GameObject fog = Shown("Chasm Fog").Find(f => Mathf.Abs(f.transform.position.x - chasm.centerPoint.x) < 0.01f);
		Assert.Equal(Mathf.Min(chasm.startPoint.y, chasm.endPoint.y) - 27, fog.transform.position.y, 0.01f);
		Assert.Equal(chasm.width, fog.GetComponent<BoxCollider2D>().size.x * fog.transform.lossyScale.x, 0.01f);
	}

	[Fact]
	public void APowerUpStartsTheNamedTimerAndInvincibilityHoldsForItsUpgradedTime() {
		Start();
		CollectableManager collectables = Singleton<CollectableManager>.Instance;
		TimedPowerUp magnet = collectables.timedPowerUps[0];
		TimedPowerUp hover = collectables.timedPowerUps[1];
		profile.hoverTimerLevel = 2;
		SteadySlope(true);
		Do("press", "release");

		collectables.PowerUp("Llama");
		Assert.False(magnet.isActive || hover.isActive || player.invincible);
		collectables.PowerUp("Hover");
		float started = Time.time;
		Assert.True(hover.isActive && player.invincible);
		Assert.False(magnet.isActive);
		// Riding on through the first rock while it lasts
		WaitFor(() => Placed("Rock").Count > 0, 12);
		float rockX = Placed("Rock")[0].x;
		WaitFor(() => !player.invincible, 15);
		// (to the tenth of a second that the wait steps by)
		Assert.Equal(hover.baseTime + 2 * hover.timePerLevel, Time.time - started, 0.11f);
		Assert.False(hover.isActive);
		Assert.True(player.transform.position.x > rockX);
		Assert.Equal(0, profile._rocksHit);
	}

	[Fact]
	public void ACoinTouchedInTheRunIsCollectedOnceIntoTheRunsCoins() {
		Start();
		Do("press", "release");
		WaitFor(() => run.coins > 0, 5);
		Do("wait 0.5");
		float x = player.transform.position.x;
		List<Collectable> coins = Shown("Coin").ConvertAll(c => c.GetComponent<Collectable>());
		// Those passed are taken and hidden, those ahead are not, and each counts once.
		List<Collectable> passed = coins.FindAll(c => c.transform.position.x < x - 1);
		Assert.NotEmpty(passed);
		Assert.All(passed, c => Assert.True(c.isCollected && !c.disableOnCollect[0].activeSelf));
		Assert.All(coins.FindAll(c => c.transform.position.x > x + 2), c => Assert.False(c.isCollected));
		Assert.Equal(coins.Count(c => c.isCollected), run.coins);
		Assert.Equal(run.coins, profile._coins);
	}

	[Fact]
	public void TheChosenCharacterShowsRidesWithItsStatsAndFollowsTheProfile() {
		Start();
		CharacterManager characters = Singleton<CharacterManager>.Instance;
		Character rider = characters.characters[(int)Character.Type.Rider];
		Character izel = characters.characters[(int)Character.Type.Izel];
		izel.characterStats.speedLimit = new MinMaxFloat(10, 20);
		characters.currentCharacter = Character.Type.Izel;
		Do("press", "release", "wait 2");
		Assert.True(izel.gameObject.activeSelf);
		Assert.False(rider.gameObject.activeSelf);
		Assert.Equal(1, profile.savedCharacter);
		// Izel's top speed holds the ride back (the first rider's goes over 20 here).
		for (int step = 0; step < 50; step++) {
			Do("wait 0.1");
			Assert.InRange(player.currentMagnitude, 10, 20);
		}

		// A choice written to the profile (as the level-up screen does) switches back; an unknown one is ignored.
		profile.savedCharacter = 0;
		Do("wait 0.1");
		Assert.Equal(Character.Type.Rider, characters.currentCharacter);
		Assert.True(rider.gameObject.activeSelf);
		Assert.False(izel.gameObject.activeSelf);
		characters.currentCharacter = (Character.Type)7;
		Do("wait 0.1");
		Assert.Equal(Character.Type.Rider, characters.currentCharacter);
		Assert.True(rider.gameObject.activeSelf);
	}
}
