/*
 * Serializable settings choosing item patterns by preset, preset category or an inline array,
 * placed at an offset.
 */
using UnityEngine;

[System.Serializable]
public class ItemPatternEmbed {
	public enum Type { Preset, PresetCategory, New }
	public Type type;
	
	public Vector3 offset;

	public ItemPattern.Preset.Category category;

	public ItemPattern[] patterns;
	
	[ItemPatternPreset]
	public int preset = -2;
}
