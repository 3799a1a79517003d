// Stand-in for UnityEngine.Collider2D (Unity engine): the base of the 2D colliders, seen by
// Physics2D's queries and the trigger and collision messages while enabled on an active object.
namespace UnityEngine {
    public abstract class Collider2D : Behaviour {
        public bool isTrigger;

        // The Rigidbody2D on this object or the nearest parent that has one.
        public Rigidbody2D attachedRigidbody {
            get {
                for (Transform t = transform; t != null; t = t.parent) {
                    Rigidbody2D body = t.GetComponent<Rigidbody2D>();
                    if (body != null) {
                        return body;
                    }
                }
                return null;
            }
        }

        // The outline in world space.
        internal abstract Shape2D Shape();

        // Points local to the transform moved into the world.
        internal Vector2[] World(Vector2[] local) {
            Vector2[] world = new Vector2[local.Length];
            for (int i = 0; i < local.Length; i++) {
                world[i] = transform.TransformPoint(local[i]);
            }
            return world;
        }
    }
}
