using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The engine and the game keep their state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The start as the tests drive it: Play's scene with its own folders, and Play's commands.
public static class TestGame {
	// A fresh start with its own save and cloud folders, or a start again on those of dir; a new
	// profile is past the tutorial, as the profile keeps it, unless tutorial is asked for.
	public static string Start(string dir = null, bool tutorial = false) {
		dir = dir ?? Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(dir, "save"));
		Environment.SetEnvironmentVariable("GAME_ICLOUD_DIR", Path.Combine(dir, "icloud"));
		Program.Start();
		if (!tutorial && StatsManager.Instance.statsProfile.tutorialComplete == 0) {
			StatsManager.Instance.statsProfile.tutorialComplete = 1;
			iCloudSyncManager.Instance.PropigateChanges();
		}
		return dir;
	}

	// Runs the commands as Play reads them and returns what they printed.
	public static string Do(params string[] commands) {
		StringWriter output = new StringWriter();
		foreach (string command in commands) Program.Command(command, output);
		return output.ToString();
	}

	// A steady slope from here on, where a jump lands the same for any seed, with nothing on it
	// but coins, and rocks close together if asked.
	public static void SteadySlope(bool rocks = false) {
		TerrainManager.TerrainZone zone = TerrainManager.Instance.terrainZones[0];
		zone.shapes = new HillShape[] { HillShape.Linear };
		zone.hillWidth = new MinMaxFloat(40, 40);
		zone.hillDrop = new MinMaxFloat(20, 20);
		zone.chasmChance = 0;
		zone.iceChance = 0;
		NoPickups();
		Item coin = ItemManager.Instance.terrainItems[ItemManager.Instance.coin.index];
		Item rock = Array.Find(ItemManager.Instance.terrainItems, item => item.isObstacle);
		rock.useSpacing = new MinRangeInt(5, 5);
		foreach (Item item in ItemManager.Instance.terrainItems) item.enabled = item == coin || rocks && item == rock;
	}

	// No pickup but the coins on the hill from here on (no power-up to save the rider or pull the
	// coins, no super coin's ring), and no coin pattern to keep the rocks off.
	public static void NoPickups() {
		ItemZoneManager.Instance.zoneSwitchingEnabled = false;
		ItemZoneManager.Instance.InsertItemZone(-1);
		TerrainManager.Instance.terrainZones[0].patternChance = 0;
		foreach (Item item in ItemManager.Instance.terrainItems) {
			Collectable pickup = item.prefabs[0].prefab.GetComponent<Collectable>();
			if (pickup != null && pickup.collectableType != Collectable.CollectableType.coin) item.enabled = false;
		}
	}

	// The shown instances of the item pool of that prefab.
	public static List<GameObject> Shown(string prefab) {
		ItemPoolManager.ItemPool pool = ItemPoolManager.Instance.itemPools.Find(p => p.name == prefab);
		return pool == null ? new List<GameObject>() : pool.instances.FindAll(item => item.activeSelf);
	}

	public static List<Vector3> Placed(string prefab) {
		return Shown(prefab).ConvertAll(item => item.transform.position);
	}

	// Plays on until the condition holds, at most seconds long.
	public static void WaitFor(Func<bool> condition, float seconds) {
		for (float t = 0; t < seconds && !condition(); t += 0.1f) Do("wait 0.1");
		Assert.True(condition());
	}
}
