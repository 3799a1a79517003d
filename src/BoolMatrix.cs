using UnityEngine;

/// <summary>
/// The cells of a grid item pattern: row r has columns[r] cells, and cell c of that row is set
/// when bit c+1 of values[r] is set (bit 0 is unused).
/// </summary>
[System.Serializable]
public class BoolMatrix {
	public int rows;
	public int[] columns = new int[0];
	public int[] values = new int[0];
}
