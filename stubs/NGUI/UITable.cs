// Stand-in for NGUI's UITable (NGUI 3.x): lays its active children out in columns sized by their widgets.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour {
    public int columns = 0; // 0: one row
    public Vector2 padding = Vector2.zero;
    public bool repositionNow;

    void Start() {
        Reposition();
    }

    void Update() {
        if (repositionNow) Reposition();
    }

    public List<Transform> GetChildList() {
        List<Transform> list = new List<Transform>();
        Transform t = transform;
        for (int i = 0; i < t.childCount; i++) {
            if (t.GetChild(i).gameObject.activeSelf) list.Add(t.GetChild(i));
        }
        return list;
    }

    // Each cell is as wide as its column's widest child and as high as its row's highest; children
    // sit at the top left of their cell, downwards from the table's origin.
    public void Reposition() {
        repositionNow = false;
        List<Transform> children = GetChildList();
        int cols = columns > 0 ? columns : Mathf.Max(1, children.Count);
        int rows = (children.Count + cols - 1) / cols;
        Bounds[] bounds = new Bounds[children.Count];
        float[] colWidth = new float[cols];
        float[] rowHeight = new float[rows];
        for (int i = 0; i < children.Count; i++) {
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(children[i]);
            Vector3 s = children[i].localScale;
            b = new Bounds(new Vector3(b.center.x * s.x, b.center.y * s.y), new Vector3(b.size.x * s.x, b.size.y * s.y));
            bounds[i] = b;
            colWidth[i % cols] = Mathf.Max(colWidth[i % cols], b.size.x);
            rowHeight[i / cols] = Mathf.Max(rowHeight[i / cols], b.size.y);
        }
        float y = 0f;
        for (int r = 0; r < rows; r++) {
            float x = 0f;
            for (int c = 0; c < cols && r * cols + c < children.Count; c++) {
                Transform child = children[r * cols + c];
                Bounds b = bounds[r * cols + c];
                child.localPosition = new Vector3(x + padding.x - b.min.x, -y - padding.y - b.max.y, child.localPosition.z);
                x += colWidth[c] + padding.x * 2f;
            }
            y += rowHeight[r] + padding.y * 2f;
        }
    }
}
