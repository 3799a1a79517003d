// Stand-in for UnityEngine.Rigidbody2D (Unity engine): a body that, unless kinematic, moves its
// transform each fixed step by its velocity, gravity, forces and drag. Nothing pushes it out of
// other colliders; the game's own code does that where it wants it.
namespace UnityEngine {
    public sealed class Rigidbody2D : Component {
        // Unity's defaults, which the game keeps.
        const float mass = 1f;
        const float angularDrag = 0.05f;

        public Vector2 velocity;
        public float angularVelocity;   // degrees a second
        public bool isKinematic;
        public float drag;
        public float gravityScale = 1f;
        Vector2 force;
        float torque;

        public void AddForce(Vector2 force) {
            this.force += force;
        }

        public void AddTorque(float torque) {
            this.torque += torque;
        }

        // One fixed step, integrated as Box2D does (velocity first, then position; drag damps).
        internal void Step(float dt) {
            if (!isKinematic) {
                velocity += (Physics2D.gravity * gravityScale + force / mass) * dt;
                velocity *= 1f / (1f + dt * drag);
                if (torque != 0f) {
                    angularVelocity += torque / Inertia() * dt * Mathf.Rad2Deg;
                }
                angularVelocity *= 1f / (1f + dt * angularDrag);
                transform.position += new Vector3(velocity.x * dt, velocity.y * dt, 0f);
                transform.rotation = Quaternion.Euler(0f, 0f, angularVelocity * dt) * transform.rotation;
            }
            force = Vector2.zero;
            torque = 0f;
        }

        // A solid box the size of the body's collider (a unit box without one).
        float Inertia() {
            Collider2D collider = GetComponent<Collider2D>();
            Vector2 size = new Vector2(1f, 1f);
            if (collider != null) {
                Shape2D shape = collider.Shape();
                size = shape.max - shape.min;
            }
            return mass * (size.x * size.x + size.y * size.y) / 12f;
        }
    }
}
