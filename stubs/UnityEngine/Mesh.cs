// Stand-in for UnityEngine.Mesh (Unity engine): keeps the vertex positions and colours the game
// reads back (copied in and out, as Unity does) and computes its bounds; nothing is drawn, so the
// uv and triangles are not kept.
namespace UnityEngine {
    public sealed class Mesh : Object {
        Vector3[] mVertices = new Vector3[0];
        Color[] mColors = new Color[0];
        public Bounds bounds;

        public Vector3[] vertices {
            get { return (Vector3[])mVertices.Clone(); }
            set { mVertices = (Vector3[])value.Clone(); }
        }

        public Color[] colors {
            get { return (Color[])mColors.Clone(); }
            set { mColors = (Color[])value.Clone(); }
        }

        public Vector2[] uv {
            set { }
        }

        // Setting the triangles recomputes the bounds, as Unity does.
        public int[] triangles {
            set { RecalculateBounds(); }
        }

        public void Clear() {
            mVertices = new Vector3[0];
            mColors = new Color[0];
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
            m.mColors = mColors;
            m.bounds = bounds;
            return m;
        }
    }
}
