/*
 * Serializable settings for one item placement pattern (single, chain or grid) with spacing and
 * shape data, plus named presets grouping pattern arrays under a size category.
 */
using UnityEngine;

[System.Serializable]
public class ItemPattern {
	[System.Serializable]
	public class Preset {
		public enum Category {
			/// <summary>
			/// Each category is a distinct power of two (2 through 32), so values can be combined
			/// with bitwise OR as a mask.
			/// </summary>
			Tiny = 1 << 1,
			Small = 1 << 2,
			Wide = 1 << 3,
			Medium = 1 << 4,
			Large = 1 << 5,
		}

		public string presetName;
		public Category category;
		public ItemPattern[] patterns;
	}

	public enum Type {
		Single,
		Chain,
		Grid
	}

	public Type type;

	public Item.Selector item;
	
	public int count;
	public Vector3 position;
	public Vector3 distance;
	public HillShape shape;
	public BoolMatrix matrix;
	public bool useItemPositionOffsets = true;
	public bool useLastChainPoint = true;

	public float spacing = 2;

}
