using UnityEngine;

// Marks an int drawn as a bit mask over ItemManager.terrainItems.
public class ItemMaskAttribute : PropertyAttribute {
}
