using UnityEngine;

/// <summary>
/// An alternative item set: the default items with some of them changed. ItemZoneManager builds
/// zoneItems, which lines up index for index with ItemManager.terrainItems.
/// </summary>
[System.Serializable]
public class ItemZone {

	[System.Serializable]
	public class ItemModifier {
		public enum Mode {
			Replace
		}

		public Mode mode;
		// Index into ItemManager.terrainItems.
		public int itemIndex;
		public Item newItem;
	}

	public string name;
	public ItemModifier[] modifications = new ItemModifier[0];

	[System.NonSerialized] public Item[] zoneItems;
}
