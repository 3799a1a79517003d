using System.Linq;
using UnityEngine;

// The pickups along the hill: coins laid out in patterns, the super coin, the coin magnet, the
// hover and the llama; the item zones that change their mix along a run; and the timed power-ups
// that the magnet and the hover start, with the glow and the ring they give the rider.
public static partial class GameScene {

	static void Pickups() {
		ItemManager items = Made<ItemManager>();
		Player player = Made<Player>();

		// Each now and then, after the start; the zones below bring them closer together.
		Item superCoin = NewItem(Pickup("Super Coin", 2, Collectable.CollectableType.superCoin, "Super Coin", "superCoinsCollected", ""), new Vector3(0, 1.5f, 0));
		Item magnet = NewItem(Pickup("Coin Magnet", 2, Collectable.CollectableType.coinMagnet, "Power Up", "", "Magnet"), new Vector3(0, 1.5f, 0));
		Item hover = NewItem(Pickup("Hover", 2, Collectable.CollectableType.invincibility, "Power Up", "", "Hover"), new Vector3(0, 1.5f, 0));
		Item llama = NewItem(Pickup("Llama", 2, Collectable.CollectableType.llama, "Llama", "llamasSaved", ""), new Vector3(0, 1, 0));
		Item[] pickups = { superCoin, magnet, hover, llama };
		foreach (Item pickup in pickups) {
			pickup.startClearance = 40;
			pickup.useSpacing = new MinRangeInt(60, 60);
			pickup.maxInclineAngle = 35;
			pickup.chasmClearance = 8;
		}
		// The coins that the patterns lay out (placed by them only), with no rock near them.
		Item patternCoins = NewItem(items.terrainItems[coinItem].prefabs[0].prefab, Vector3.zero);
		patternCoins.autoSpawn = false;
		Item.ExcludeEntry noRocks = new Item.ExcludeEntry();
		noRocks.pointsBefore = 6;
		noRocks.pointsAfter = 6;
		noRocks.items = 1 << rockItem;
		patternCoins.itemsToExclude = new Item.ExcludeEntry[] { noRocks };
		int first = items.terrainItems.Length;
		items.terrainItems = items.terrainItems.Concat(pickups).Append(patternCoins).ToArray();

		// A power-up zone, where the magnet and the hover come often, and a super coin zone.
		ItemZoneManager zones = Made<ItemZoneManager>();
		zones.nextInsertPoint = 150;
		zones.zoneLength = new MinMaxFloat(150, 300);
		zones.itemZones = new ItemZone[] {
			Zone("Power Ups", Often(magnet, first + 1), Often(hover, first + 2)),
			Zone("Super Coins", Often(superCoin, first))
		};

		// Coins in shapes on a hill now and then: a rising line, or a diamond to jump through.
		ItemPattern line = Pattern(ItemPattern.Type.Chain, first + pickups.Length, new Vector3(4, 1.5f, 0));
		line.count = 6;
		line.distance = new Vector3(10, 3, 0);
		line.shape = HillShape.SineOut;
		ItemPattern diamond = Pattern(ItemPattern.Type.Grid, first + pickups.Length, new Vector3(8, 4, 0));
		diamond.matrix.rows = 3;
		diamond.matrix.columns = new int[] { 1, 3, 1 };
		diamond.matrix.values = new int[] { 2, 14, 2 };
		items.itemPatternPresets = new ItemPattern.Preset[] {
			Preset("Rising Line", ItemPattern.Preset.Category.Small, line),
			Preset("Diamond", ItemPattern.Preset.Category.Wide, diamond)
		};
		TerrainManager.TerrainZone terrain = Made<TerrainManager>().terrainZones[0];
		terrain.patternChance = 0.4f;
		terrain.patterns = new ItemPatternEmbed[] { Embed(ItemPattern.Preset.Category.Small), Embed(ItemPattern.Preset.Category.Wide) };

		// The ring round the rider while the magnet runs.
		Obj("MagnetPulse", player.transform).AddComponent<Pulse>().loop = true;
	}

	// The timed power-ups that pickups start: the magnet draws coins in with a hum, the hover lifts
	// the rider over crashes, and each tints the rider while it runs. They are made before the item
	// pools, so that the magnet starts before the first coins register with it.
	static void PowerUps() {
		CollectableManager collectables = Made<CollectableManager>();
		CoinMagnetEffect magnetEffect = Obj("Coin Magnet Effect", collectables.transform).AddComponent<CoinMagnetEffect>();
		magnetEffect.powerupName = "Magnet";
		magnetEffect.colorSlot = 0;
		magnetEffect.color = new Color(1, 0.3f, 0.3f, 1);
		TimedPowerUp hoverEffect = Obj("Hover Effect", collectables.transform).AddComponent<TimedPowerUp>();
		hoverEffect.powerupName = "Hover";
		hoverEffect.invincibility = true;
		hoverEffect.colorSlot = 1;
		hoverEffect.color = new Color(0.3f, 0.8f, 1, 1);
		collectables.timedPowerUps = new TimedPowerUp[] { magnetEffect, hoverEffect };
		foreach (AudioManager.Sound sound in Made<AudioManager>().sounds) {
			sound.source.loop = sound.name == "MagnetHum";
		}
	}

	// A pickup that the rider collects in play: its trigger, its sprite (hidden once collected),
	// its sound, the stat it counts and the power-up it starts, and the pulse it gives off.
	static GameObject Pickup(string name, int poolSize, Collectable.CollectableType type, string sound, string stat, string powerup) {
		GameObject pickup = Prefab(name, poolSize);
		pickup.AddComponent<CircleCollider2D>().isTrigger = true;
		Collectable collectable = pickup.AddComponent<Collectable>();
		collectable.collectableType = type;
		collectable.permittedGameStates = new GameState[] { GameState.Gameplay };
		collectable.collectSounds = new string[] { sound };
		collectable.incrementStat.stat = stat;
		collectable.powerupName = powerup;
		collectable.disableOnCollect = new GameObject[] { Obj(name + " Sprite", pickup.transform) };
		GameObject pulse = Obj(name + " Pulse", pickup.transform);
		collectable.pulse = pulse.AddComponent<Pulse>();
		pulse.SetActive(false);
		return pickup;
	}

	static ItemZone Zone(string name, params ItemZone.ItemModifier[] modifications) {
		ItemZone zone = new ItemZone();
		zone.name = name;
		zone.modifications = modifications;
		return zone;
	}

	// The item at index, placed about twice as often.
	static ItemZone.ItemModifier Often(Item item, int index) {
		ItemZone.ItemModifier modifier = new ItemZone.ItemModifier();
		modifier.itemIndex = index;
		modifier.newItem = NewItem(item.prefabs[0].prefab, item.placements[0].position.min);
		modifier.newItem.useSpacing = new MinRangeInt(40, 40);
		modifier.newItem.maxInclineAngle = item.maxInclineAngle;
		modifier.newItem.chasmClearance = item.chasmClearance;
		return modifier;
	}

	static ItemPattern Pattern(ItemPattern.Type type, int item, Vector3 position) {
		ItemPattern pattern = new ItemPattern();
		pattern.type = type;
		pattern.item = Selector(item);
		pattern.position = position;
		pattern.matrix = new BoolMatrix();
		return pattern;
	}

	static ItemPattern.Preset Preset(string name, ItemPattern.Preset.Category category, params ItemPattern[] patterns) {
		ItemPattern.Preset preset = new ItemPattern.Preset();
		preset.presetName = name;
		preset.category = category;
		preset.patterns = patterns;
		return preset;
	}

	// A preset of that category, picked at random.
	static ItemPatternEmbed Embed(ItemPattern.Preset.Category category) {
		ItemPatternEmbed embed = new ItemPatternEmbed();
		embed.type = ItemPatternEmbed.Type.PresetCategory;
		embed.category = category;
		return embed;
	}
}
