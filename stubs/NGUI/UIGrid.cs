// Stand-in for NGUI's UIGrid (NGUI 3.x): puts its active children in cells, row by row or column by column.
using UnityEngine;

public class UIGrid : MonoBehaviour {
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine = 0; // 0: one line
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool repositionNow;

    void Start() {
        Reposition();
    }

    void Update() {
        if (repositionNow) Reposition();
    }

    public void Reposition() {
        repositionNow = false;
        int x = 0, y = 0;
        Transform t = transform;
        for (int i = 0; i < t.childCount; i++) {
            Transform child = t.GetChild(i);
            if (!child.gameObject.activeSelf) continue;
            float z = child.localPosition.z;
            child.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, z)
                : new Vector3(cellWidth * y, -cellHeight * x, z);
            if (++x >= maxPerLine && maxPerLine > 0) {
                x = 0;
                y++;
            }
        }
    }
}
