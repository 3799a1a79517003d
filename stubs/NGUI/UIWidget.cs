// Stand-in for NGUI's UIWidget (NGUI 3.x): keeps colour, size, depth and pivot; corners computed from them.
using UnityEngine;

public class UIWidget : UIRect {
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public Color color = Color.white;
    public int depth;
    public Pivot rawPivot = Pivot.Center; // set without moving the widget

    protected int mWidth = 100;
    protected int mHeight = 100;

    public override float alpha {
        get { return color.a; }
        set { color.a = value; }
    }

    public int width {
        get { return mWidth; }
        set { mWidth = value; MarkAsChanged(); }
    }

    public int height {
        get { return mHeight; }
        set { mHeight = value; MarkAsChanged(); }
    }

    // Setting the pivot keeps the widget where it is: the transform moves by the corner's shift.
    public Pivot pivot {
        set {
            if (rawPivot == value) return;
            Vector3 before = localCorners[0];
            rawPivot = value;
            Vector3 d = before - localCorners[0];
            Transform t = transform;
            Vector3 pos = t.localPosition + t.localRotation * new Vector3(d.x * t.localScale.x, d.y * t.localScale.y, 0f);
            t.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), t.localPosition.z);
        }
    }

    public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

    // Bottom left, top left, top right, bottom right, in the widget's own space.
    public Vector3[] localCorners {
        get {
            Vector4 d = drawingDimensions;
            return new Vector3[] { new Vector3(d.x, d.y), new Vector3(d.x, d.w), new Vector3(d.z, d.w), new Vector3(d.z, d.y) };
        }
    }

    // The pivot sits 0, 0.5 or 1 of the size across and up from the bottom left corner.
    public Vector4 drawingDimensions {
        get {
            int p = (int)rawPivot;
            float x0 = -(p % 3) * 0.5f * mWidth;
            float y0 = -(1f - (p / 3) * 0.5f) * mHeight;
            return new Vector4(x0, y0, x0 + mWidth, y0 + mHeight);
        }
    }

    // Nothing is drawn here; a label measures its text again.
    public virtual void MarkAsChanged() {
    }
}
