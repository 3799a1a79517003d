using UnityEngine;

/// <summary>
/// A grid of prefab copies (such as weather particle systems) around a centre. rows[0] is the
/// bottom row and each row runs left to right; the index i is row i / columnCount, column
/// i % columnCount. Moving a side wraps the opposite row or column over to it, so the grid
/// follows the camera without making new copies.
/// </summary>
[System.Serializable]
public class PrefabGrid {

	[System.Serializable]
	public class Cell {
		public GameObject obj;
		public ParticleSystem particleSystem;
		public Bounds cellBounds;
	}

	public GameObject prefab;
	public int columnCount = 3;
	public int rowCount = 3;
	public Vector2 cellSize = new Vector2(20, 20);

	[System.NonSerialized]
	public Cell[][] rows;

	public int Length {
		get { return rows == null ? 0 : rowCount * columnCount; }
	}

	public Cell this[int index] {
		get { return rows[index / columnCount][index % columnCount]; }
	}

	public Bounds gridBounds {
		get {
			Vector3 min = rows[0][0].cellBounds.min;
			Vector3 max = rows[rowCount - 1][columnCount - 1].cellBounds.max;
			return new Bounds((min + max) / 2, max - min);
		}
	}

	// Makes one copy of the prefab per cell under parent, centred on center.
	public void CreateCells(Vector3 center, Transform parent, bool active) {
		rows = new Cell[rowCount][];
		for (int r = 0; r < rowCount; r++) {
			rows[r] = new Cell[columnCount];
			for (int c = 0; c < columnCount; c++) {
				Cell cell = new Cell();
				cell.obj = Object.Instantiate(prefab) as GameObject;
				cell.obj.name = string.Format("{0} {1},{2}", prefab.name, c, r);
				cell.obj.transform.parent = parent;
				cell.obj.SetActive(active);
				rows[r][c] = cell;
			}
		}
		RepositionGrid(center);
	}

	public void RepositionGrid(Vector3 center) {
		Vector3 bottomLeft = center - new Vector3(cellSize.x * (columnCount - 1), cellSize.y * (rowCount - 1), 0) / 2;
		for (int r = 0; r < rowCount; r++) {
			for (int c = 0; c < columnCount; c++) {
				Place(rows[r][c], bottomLeft + new Vector3(cellSize.x * c, cellSize.y * r, 0));
			}
		}
	}

	public void MoveRight() {
		for (int r = 0; r < rowCount; r++) {
			Cell[] row = rows[r];
			Cell moved = row[0];
			for (int c = 0; c < columnCount - 1; c++) {
				row[c] = row[c + 1];
			}
			row[columnCount - 1] = moved;
			Place(moved, moved.cellBounds.center + Vector3.right * cellSize.x * columnCount);
		}
	}

	public void MoveLeft() {
		for (int r = 0; r < rowCount; r++) {
			Cell[] row = rows[r];
			Cell moved = row[columnCount - 1];
			for (int c = columnCount - 1; c > 0; c--) {
				row[c] = row[c - 1];
			}
			row[0] = moved;
			Place(moved, moved.cellBounds.center - Vector3.right * cellSize.x * columnCount);
		}
	}

	public void MoveUp() {
		Cell[] moved = rows[0];
		for (int r = 0; r < rowCount - 1; r++) {
			rows[r] = rows[r + 1];
		}
		rows[rowCount - 1] = moved;
		for (int c = 0; c < columnCount; c++) {
			Place(moved[c], moved[c].cellBounds.center + Vector3.up * cellSize.y * rowCount);
		}
	}

	public void MoveDown() {
		Cell[] moved = rows[rowCount - 1];
		for (int r = rowCount - 1; r > 0; r--) {
			rows[r] = rows[r - 1];
		}
		rows[0] = moved;
		for (int c = 0; c < columnCount; c++) {
			Place(moved[c], moved[c].cellBounds.center - Vector3.up * cellSize.y * rowCount);
		}
	}

	private void Place(Cell cell, Vector3 position) {
		cell.cellBounds = new Bounds(position, new Vector3(cellSize.x, cellSize.y, 0));
		cell.obj.transform.position = position;
	}
}
