// Stand-in for NGUI's UITable (NGUI 3.x): stacks its active children downwards, each row as high as its widgets.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour {
    public List<Transform> GetChildList() {
        List<Transform> list = new List<Transform>();
        Transform t = transform;
        for (int i = 0; i < t.childCount; i++) {
            if (t.GetChild(i).gameObject.activeSelf) list.Add(t.GetChild(i));
        }
        return list;
    }

    // One column (the game's tables are lists of rows): each child's widgets sit at the left of
    // its row, the rows going down from the table's origin.
    public void Reposition() {
        float y = 0f;
        foreach (Transform child in GetChildList()) {
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(child);
            Vector3 s = child.localScale;
            child.localPosition = new Vector3(-b.min.x * s.x, -y - b.max.y * s.y, child.localPosition.z);
            y += b.size.y * s.y;
        }
    }
}
