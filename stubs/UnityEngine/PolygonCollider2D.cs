// Stand-in for UnityEngine.PolygonCollider2D (Unity engine): one closed path through points (local
// to the transform), which the scene sets.
namespace UnityEngine {
    public sealed class PolygonCollider2D : Collider2D {
        public Vector2[] points;

        internal override Shape2D Shape() {
            return Shape2D.Outline(World(points), true);
        }
    }
}
