// Stand-in for UnityEngine.Collision2D (Unity engine): the other side of a collision, passed to
// OnCollisionEnter2D/Stay2D/Exit2D.
namespace UnityEngine {
    public class Collision2D {
        public Collider2D collider { get; internal set; }
        public Rigidbody2D rigidbody { get; internal set; }
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public ContactPoint2D[] contacts { get; internal set; }
        public Vector2 relativeVelocity { get; internal set; }
    }
}
