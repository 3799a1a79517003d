// Stand-in for NGUI's UIPanel (NGUI 3.x): keeps alpha and clipping; its widgets are the ones it holds.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : UIRect {
    public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
    public Vector4 baseClipRegion;
    public Vector2 clipOffset;
    public bool widgetsAreStatic;

    float mAlpha = 1f;

    public override float alpha {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    // The active widgets under this panel that no nearer panel holds.
    public List<UIWidget> widgets {
        get {
            List<UIWidget> list = new List<UIWidget>();
            foreach (UIWidget w in GetComponentsInChildren<UIWidget>()) {
                if (w.enabled && Find(w.transform) == this) list.Add(w);
            }
            return list;
        }
    }

    static UIPanel Find(Transform t) {
        for (; t != null; t = t.parent) {
            UIPanel p = t.GetComponent<UIPanel>();
            if (p != null) return p;
        }
        return null;
    }

    // Nothing is drawn here, so there are no draw calls to rebuild.
    public void RebuildAllDrawCalls() {
    }

    public void Refresh() {
    }
}
