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

        // The world box around the shape.
        public Bounds bounds {
            get {
                Shape2D s = Shape();
                Vector3 min = new Vector3(s.min.x, s.min.y, transform.position.z);
                Vector3 max = new Vector3(s.max.x, s.max.y, transform.position.z);
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }

        public bool OverlapPoint(Vector2 point) {
            return Shape().Contains(point);
        }

        // The outline in world space.
        internal abstract Shape2D Shape();

        internal Vector2 World(Vector2 local) {
            return transform.TransformPoint(local);
        }

        internal Vector2[] World(Vector2[] local) {
            Vector2[] world = new Vector2[local.Length];
            for (int i = 0; i < local.Length; i++) {
                world[i] = World(local[i]);
            }
            return world;
        }
    }
}
