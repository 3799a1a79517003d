// Stand-in for UnityEngine.EdgeCollider2D (Unity engine): an open chain of line segments through
// points (local to the transform). Reading points gives a copy, as in Unity.
namespace UnityEngine {
    public sealed class EdgeCollider2D : Collider2D {
        Vector2[] path = { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };

        public Vector2[] points {
            get { return (Vector2[])path.Clone(); }
            set { path = (Vector2[])value.Clone(); }
        }

        internal override Shape2D Shape() {
            return Shape2D.Outline(World(path), false);
        }
    }
}
