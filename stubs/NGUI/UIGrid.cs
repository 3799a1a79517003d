// Stand-in for NGUI's UIGrid (NGUI 3.x): puts its active children in a row of cells.
using UnityEngine;

public class UIGrid : MonoBehaviour {
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    public void Reposition() {
        int x = 0;
        Transform t = transform;
        for (int i = 0; i < t.childCount; i++) {
            Transform child = t.GetChild(i);
            if (!child.gameObject.activeSelf) continue;
            child.localPosition = new Vector3(cellWidth * x++, 0f, child.localPosition.z);
        }
    }
}
