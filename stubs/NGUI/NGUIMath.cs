// Stand-in for NGUI's NGUIMath (NGUI 3.x): widget bounds computed from the widgets' sizes and transforms.
using UnityEngine;

public static class NGUIMath {
    // The bounds of the active widgets under t (t included), in t's own space; empty when there are none.
    public static Bounds CalculateRelativeWidgetBounds(Transform t) {
        bool any = false;
        Vector3 min = Vector3.zero, max = Vector3.zero;
        foreach (UIWidget w in t.GetComponentsInChildren<UIWidget>()) {
            if (!w.enabled) continue;
            foreach (Vector3 corner in w.localCorners) {
                Vector3 p = corner;
                for (Transform c = w.transform; c != t && c != null; c = c.parent) {
                    Vector3 s = c.localScale;
                    p = c.localRotation * new Vector3(p.x * s.x, p.y * s.y, p.z * s.z) + c.localPosition;
                }
                if (!any) {
                    min = max = p;
                    any = true;
                }
                min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
                max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
            }
        }
        return new Bounds((min + max) * 0.5f, max - min);
    }

    // Moves the rect by whole units (no rect is anchored here, so only its transform moves).
    public static void MoveRect(UIRect rect, float x, float y) {
        rect.cachedTransform.localPosition += new Vector3(Mathf.FloorToInt(x + 0.5f), Mathf.FloorToInt(y + 0.5f), 0f);
    }
}
