// Stand-in for UnityEngine.Collision2D (Unity engine): the other side of a collision, passed to
// OnCollisionEnter2D/Stay2D.
namespace UnityEngine {
    public class Collision2D {
        public GameObject gameObject { get; internal set; }
        public ContactPoint2D[] contacts { get; internal set; }
        public Vector2 relativeVelocity { get; internal set; }
    }
}
