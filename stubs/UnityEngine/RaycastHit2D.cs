// Stand-in for UnityEngine.RaycastHit2D (Unity engine): what a 2D ray hit; collider is null for a miss.
namespace UnityEngine {
    public struct RaycastHit2D {
        public Collider2D collider;
        public Vector2 point;
        public Vector2 normal;
        public float fraction;   // of the ray's length
    }
}
