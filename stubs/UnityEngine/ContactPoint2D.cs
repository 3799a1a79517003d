// Stand-in for UnityEngine.ContactPoint2D (Unity engine): where two colliders touch, with the normal
// pointing away from the other collider.
namespace UnityEngine {
    public struct ContactPoint2D {
        public Vector2 point;
        public Vector2 normal;
    }
}
