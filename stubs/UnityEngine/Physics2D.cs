// Stand-in for UnityEngine.Physics2D (Unity engine): the ray query against the enabled 2D colliders
// of active objects, and the fixed step: bodies move, then OnTrigger*2D/OnCollision*2D Enter or
// Stay go to the objects whose colliders touch (no collision response).
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public static class Physics2D {
        internal static readonly Vector2 gravity = new Vector2(0f, -9.81f);

        // Pairs touching after the last step, by collider ids.
        static HashSet<(int, int)> touching = new HashSet<(int, int)>();

        internal static void Reset() {
            touching.Clear();
        }

        static List<Collider2D> Colliders(int layerMask) {
            List<Collider2D> found = new List<Collider2D>();
            foreach (Collider2D c in Scene.Active<Collider2D>()) {
                if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0) {
                    found.Add(c);
                }
            }
            return found;
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) {
            RaycastHit2D best = new RaycastHit2D();
            Vector2 dir = direction.normalized;
            float nearest = distance;
            foreach (Collider2D c in Colliders(layerMask)) {
                float d;
                Vector2 normal;
                if (c.Shape().Raycast(origin, dir, nearest, out d, out normal) && (best.collider == null || d < nearest)) {
                    nearest = d;
                    best.collider = c;
                    best.point = origin + dir * d;
                    best.normal = normal;
                    best.fraction = float.IsInfinity(distance) ? 0f : d / distance;
                }
            }
            return best;
        }

        // The fixed step: bodies move, then the contact messages. Trigger messages need a body on
        // either side; collision messages need a body that is not kinematic, as in Unity.
        internal static void Step(float dt) {
            foreach (Rigidbody2D body in Scene.Active<Rigidbody2D>()) {
                body.Step(dt);
            }
            List<Collider2D> all = Colliders(~0);
            all.Sort((x, y) => x.id.CompareTo(y.id));
            int n = all.Count;
            Rigidbody2D[] bodies = new Rigidbody2D[n];
            Shape2D[] shapes = new Shape2D[n];
            for (int i = 0; i < n; i++) {
                bodies[i] = all[i].attachedRigidbody;
            }
            HashSet<(int, int)> now = new HashSet<(int, int)>();
            // Each pair once: i has a body; j has none, or a body and comes later.
            for (int i = 0; i < n; i++) {
                if (bodies[i] == null) {
                    continue;
                }
                for (int j = 0; j < n; j++) {
                    Rigidbody2D ra = bodies[i], rb = bodies[j];
                    if (j == i || rb != null && j < i || ra == rb) {
                        continue;
                    }
                    bool trigger = all[i].isTrigger || all[j].isTrigger;
                    if (!trigger && ra.isKinematic && (rb == null || rb.isKinematic)) {
                        continue;
                    }
                    shapes[i] = shapes[i] ?? all[i].Shape();
                    shapes[j] = shapes[j] ?? all[j].Shape();
                    Vector2 point, normal;
                    if (!Shape2D.Overlap(shapes[i], shapes[j], out point, out normal) || !InPlay(all[i]) || !InPlay(all[j])) {
                        continue;   // apart, or switched off by an earlier message of this step
                    }
                    // The pair is told in id order; Overlap gave the normal toward i.
                    int lo = Math.Min(i, j), hi = Math.Max(i, j);
                    Collider2D a = all[lo], b = all[hi];
                    if (lo != i) {
                        normal = -normal;
                    }
                    var key = (a.id, b.id);
                    now.Add(key);
                    string phase = touching.Contains(key) ? "Stay" : "Enter";
                    if (trigger) {
                        Tell(a, "OnTrigger" + phase + "2D", b);
                        Tell(b, "OnTrigger" + phase + "2D", a);
                    } else {
                        Tell(a, "OnCollision" + phase + "2D", Hit(a, b, point, normal));
                        Tell(b, "OnCollision" + phase + "2D", Hit(b, a, point, -normal));
                    }
                }
            }
            touching = now;
        }

        static bool InPlay(Collider2D c) {
            return c && c.enabled && c.gameObject.activeInHierarchy;
        }

        // The collision as self's object sees it: normal points away from other.
        static Collision2D Hit(Collider2D self, Collider2D other, Vector2 point, Vector2 normal) {
            Rigidbody2D mine = self.attachedRigidbody, theirs = other.attachedRigidbody;
            Collision2D c = new Collision2D();
            c.gameObject = other.gameObject;
            c.relativeVelocity = (theirs != null ? theirs.velocity : Vector2.zero) - (mine != null ? mine.velocity : Vector2.zero);
            ContactPoint2D contact = new ContactPoint2D();
            contact.point = point;
            contact.normal = normal;
            c.contacts = new ContactPoint2D[] { contact };
            return c;
        }

        // To the collider's object, and to its body's object when that is another one.
        static void Tell(Collider2D self, string message, object value) {
            if (!self) {
                return;
            }
            Scene.SendToObject(self.gameObject, message, value, true);
            Rigidbody2D body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject) {
                Scene.SendToObject(body.gameObject, message, value, true);
            }
        }
    }
}
