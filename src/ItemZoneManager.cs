using UnityEngine;

/// <summary>
/// Holds the item zones and the zone that new terrain points use (-1 for the default items).
/// While switching is on, a random zone takes over at nextInsertPoint, which then moves on by
/// zoneLength.
/// </summary>
public class ItemZoneManager : Singleton<ItemZoneManager> {

	public ItemZone[] itemZones = new ItemZone[0];

	public bool zoneSwitchingEnabled = true;
	public float nextInsertPoint = 500;
	public MinMaxFloat zoneLength = new MinMaxFloat(300, 600);

	[HideInInspector] public int currentZoneIndex = -1;

	/// <summary>
	/// Builds each zone's item array: the default items, with replaced entries swapped for the
	/// modifier's item.
	/// </summary>
	public void SetUpZones() {
		Item[] terrainItems = Singleton<ItemManager>.Instance.terrainItems;

		for (int i = 0; i < itemZones.Length; i++) {
			Item[] items = (Item[])terrainItems.Clone();
			for (int j = 0; j < itemZones[i].modifications.Length; j++) {
				ItemZone.ItemModifier modifier = itemZones[i].modifications[j];
				if (modifier.mode == ItemZone.ItemModifier.Mode.Replace) {
					items[modifier.itemIndex] = modifier.newItem;
				}
			}
			itemZones[i].zoneItems = items;
		}
		currentZoneIndex = -1;
	}

	// Picks another zone at random (the default items count as one) for the points that follow.
	public void InsertRandomZone() {
		int index = Random.Range(-1, itemZones.Length);
		if (itemZones.Length > 0 && index == currentZoneIndex) {
			index = (index + 1 < itemZones.Length) ? index + 1 : -1;
		}
		currentZoneIndex = index;
		nextInsertPoint += zoneLength.random;
	}

	public void InsertItemZone(int index) {
		currentZoneIndex = index;
	}
}
