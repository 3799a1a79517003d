using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A list of rows made from rowPrefab under the table, reused between fills: Reset, then
/// InsertRow for each entry, then DisableUnused hides the rows left over and lays the table out.
/// </summary>
public class UIList : MonoBehaviour {

	public GameObject rowPrefab;
	public UITable table;
	// The widget whose width the rows fill.
	public UIWidget container;
	public int labelPadding = 20;
	public GameObject emptyMessage;

	private List<UIRow> rows = new List<UIRow>();
	private int usedRows;

	public void Reset() {
		usedRows = 0;
	}

	// A header row shows its caption alone, across the whole row.
	public UIRow InsertRow(string caption, string value, bool header, string url = null, bool isTwitterHandle = false) {
		UIRow row = NextRow();
		row.caption.text = caption;
		if (row.value != null) {
			row.value.text = value ?? "";
			row.value.gameObject.SetActive(!header && !string.IsNullOrEmpty(value));
		}
		// A Twitter handle is given without its address, e.g. "@name".
		row.url = isTwitterHandle && !string.IsNullOrEmpty(url) ? "https://twitter.com/" + url.TrimStart('@') : url;
		UpdateLabelWidth(row);
		return row;
	}

	// A row of one text, marked when complete (a goal).
	public UIRow InsertRow(string text, bool complete) {
		UIRow row = InsertRow(text, null, false);
		if (row.completeMark != null) {
			row.completeMark.SetActive(complete);
		}
		return row;
	}

	public void DisableUnused() {
		for (int i = usedRows; i < rows.Count; i++) {
			rows[i].obj.SetActive(false);
		}
		table.Reposition();
	}

	public void ShowRows(bool show) {
		table.gameObject.SetActive(show);
	}

	// Fits each caption to the container's width, leaving room for the value when it shows.
	public void UpdateLabelWidths() {
		for (int i = 0; i < rows.Count; i++) {
			UpdateLabelWidth(rows[i]);
		}
	}

	private void UpdateLabelWidth(UIRow row) {
		if (container == null) {
			return;
		}
		int width = container.width - labelPadding * 2;
		if (row.value != null && row.value.gameObject.activeSelf) {
			width -= row.value.width + labelPadding;
		}
		row.caption.width = Mathf.Max(width, 0);
	}

	// The next free row, made when all are in use; rows are named in order so the table keeps it.
	private UIRow NextRow() {
		if (usedRows == rows.Count) {
			GameObject obj = Instantiate(rowPrefab) as GameObject;
			obj.name = string.Format("Row {0:000}", rows.Count);
			obj.transform.parent = table.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			rows.Add(new UIRow(obj));
		}
		UIRow row = rows[usedRows];
		usedRows++;
		row.obj.SetActive(true);
		row.image = null;
		if (row.completeMark != null) {
			row.completeMark.SetActive(false);
		}
		return row;
	}
}
