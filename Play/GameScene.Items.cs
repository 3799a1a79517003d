using UnityEngine;

// The items placed along the hill: coins, rocks, and a chasm's walls, sign, ramp and fog. A
// prefab is an object hierarchy kept under an inactive holder, which the item pools Instantiate.
public static partial class GameScene {
	static GameObject prefabs;

	// terrainItems, in this order
	const int coinItem = 0, rockItem = 1, rampItem = 2, signItem = 3, chasmLeftItem = 4, chasmRightItem = 5, fogItem = 6;

	static void Items() {
		prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);

		ItemManager items = Manager<ItemManager>();
		Manager<ItemPoolManager>();
		Manager<ItemZoneManager>();

		// Coins come in rows of 4 to 7 points (ItemManager drops rows under 3), now and then; the
		// magnet draws them in.
		GameObject coin = Pickup("Coin", 10, Collectable.CollectableType.coin, "Coin", "coins", "");
		coin.GetComponent<Collectable>().attractedToMagnet = true;
		Item coins = NewItem(coin, new Vector3(0, 1.5f, 0));
		coins.startClearance = -40;
		coins.useSpacing = new MinRangeInt(10, 15);
		coins.chainLength = new MinRangeInt(3, 3);
		coins.chasmClearance = 8;

		// Rocks to crash into; none next to a coin chain.
		GameObject rock = Prefab("Rock", 4);
		rock.tag = "Obstacle";
		CircleCollider2D rockCollider = rock.AddComponent<CircleCollider2D>();
		rockCollider.isTrigger = true;
		rockCollider.radius = 0.8f;
		Obstacle obstacle = rock.AddComponent<Obstacle>();
		obstacle.crashMessageId = "rock";
		obstacle.crashSound = "RockCrash";
		obstacle.crashStat.stat = "rocksHit";
		Item rocks = NewItem(rock, new Vector3(0, 0.6f, 0));
		rocks.isObstacle = true;
		rocks.startClearance = 60;
		rocks.maxInclineAngle = 35;
		rocks.chasmClearance = 15;
		rocks.useSpacing = new MinRangeInt(25, 20);
		Item.ExcludeEntry noCoins = new Item.ExcludeEntry();
		noCoins.pointsBefore = 4;
		noCoins.pointsAfter = 4;
		noCoins.items = 1 << coinItem;
		rocks.itemsToExclude = new Item.ExcludeEntry[] { noCoins };

		// A kicker before the chasm: a wedge rising to the edge, ridden as terrain.
		// Items are placed turned to face along +x, so the wedge's collider is turned back on a child.
		GameObject ramp = Prefab("Ramp", 2);
		GameObject wedge = Obj("Kicker", ramp.transform);
		wedge.transform.localRotation = Quaternion.Inverse(Quaternion.LookRotation(Vector3.right));
		wedge.tag = "Ramp";
		wedge.layer = terrainLayer;
		wedge.AddComponent<PolygonCollider2D>().points = new Vector2[] { new Vector2(-6, -0.5f), new Vector2(0, -0.5f), new Vector2(0, 1.2f) };
		Item kicker = NewItem(ramp, Vector3.zero);

		Item sign = NewItem(Prefab("Warning Sign", 2), new Vector3(0, 1, 0));
		Item left = NewItem(Prefab("Chasm Left", 2), Vector3.zero);
		Item right = NewItem(Prefab("Chasm Right", 2), Vector3.zero);

		// The fog fills the chasm; its trigger, the chasm itself, sits just below the edges.
		GameObject fog = Prefab("Chasm Fog", 2);
		fog.tag = "Chasm";
		fog.AddComponent<BoxCollider2D>().isTrigger = true;
		Item fogs = NewItem(fog, new Vector3(0, -27, 0));

		items.terrainItems = new Item[] { coins, rocks, kicker, sign, left, right, fogs };
		for (int i = rampItem; i < items.terrainItems.Length; i++) {
			// Placed by the chasms only.
			items.terrainItems[i].autoSpawn = false;
		}
		items.coin = Selector(coinItem);
		items.ramp = Selector(rampItem);
		items.warningSign = Selector(signItem);
		items.chasmLeft = Selector(chasmLeftItem);
		items.chasmRight = Selector(chasmRightItem);
		items.chasmFog = Selector(fogItem);
	}

	static GameObject Prefab(string name, int poolSize) {
		GameObject prefab = Obj(name, prefabs.transform);
		prefab.AddComponent<ItemPrefab>().initPoolSize = poolSize;
		return prefab;
	}

	// An item with one prefab and one placement (its offset from the terrain point).
	static Item NewItem(GameObject prefab, Vector3 offset) {
		Item item = new Item();
		item.prefabs = new Item.PrefabEntry[] { new Item.PrefabEntry() };
		item.prefabs[0].prefab = prefab;
		item.placements = new Item.Placement[] { new Item.Placement() };
		item.placements[0].position = new MinMaxVector3(offset, offset);
		return item;
	}

	static Item.Selector Selector(int index) {
		Item.Selector selector = new Item.Selector();
		selector.index = index;
		selector.prefab = 0;
		return selector;
	}
}
