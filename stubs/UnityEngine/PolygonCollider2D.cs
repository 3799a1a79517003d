// Stand-in for UnityEngine.PolygonCollider2D (Unity engine): one closed path through points (local
// to the transform). Reading points gives a copy, as in Unity.
namespace UnityEngine {
    public sealed class PolygonCollider2D : Collider2D {
        Vector2[] path = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };

        public Vector2[] points {
            get { return (Vector2[])path.Clone(); }
            set { path = (Vector2[])value.Clone(); }
        }

        internal override Shape2D Shape() {
            return Shape2D.Outline(World(path), true);
        }
    }
}
