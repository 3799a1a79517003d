using UnityEngine;

// Marks an int drawn as a picker over ItemManager.itemPatternPresets (below 0 = none).
public class ItemPatternPresetAttribute : PropertyAttribute {
}
