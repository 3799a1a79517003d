// Stand-in for UnityEngine.Mesh (Unity engine): keeps the vertex data the game writes (copied in
// and out, as Unity does) and computes its bounds.
namespace UnityEngine {
    public sealed class Mesh : Object {
        Vector3[] mVertices = new Vector3[0];
        Vector2[] mUv = new Vector2[0];
        Color[] mColors = new Color[0];
        int[] mTriangles = new int[0];
        public Bounds bounds;

        public Vector3[] vertices {
            get { return (Vector3[])mVertices.Clone(); }
            set { mVertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
        }

        public Vector2[] uv {
            get { return (Vector2[])mUv.Clone(); }
            set { mUv = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
        }

        public Color[] colors {
            get { return (Color[])mColors.Clone(); }
            set { mColors = value == null ? new Color[0] : (Color[])value.Clone(); }
        }

        // Setting the triangles recomputes the bounds, as Unity does.
        public int[] triangles {
            get { return (int[])mTriangles.Clone(); }
            set {
                mTriangles = value == null ? new int[0] : (int[])value.Clone();
                RecalculateBounds();
            }
        }

        public void Clear() {
            mVertices = new Vector3[0];
            mUv = new Vector2[0];
            mColors = new Color[0];
            mTriangles = new int[0];
            bounds = new Bounds();
        }

        public void RecalculateBounds() {
            if (mVertices.Length == 0) {
                bounds = new Bounds();
                return;
            }
            Bounds b = new Bounds(mVertices[0], Vector3.zero);
            for (int i = 1; i < mVertices.Length; i++) {
                b.Encapsulate(mVertices[i]);
            }
            bounds = b;
        }

        internal Mesh Copy() {
            Mesh m = new Mesh();
            m.name = name;
            m.mVertices = mVertices;
            m.mUv = mUv;
            m.mColors = mColors;
            m.mTriangles = mTriangles;
            m.bounds = bounds;
            return m;
        }
    }
}
