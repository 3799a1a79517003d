// Stand-in for UnityEngine.Physics2D (Unity engine): ray and overlap queries against the enabled 2D
// colliders of active objects, and the fixed step: bodies move, then OnTrigger*2D/OnCollision*2D
// go to the objects whose colliders touch (no collision response).
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public static class Physics2D {
        public const int DefaultRaycastLayers = ~(1 << 2);   // all but "Ignore Raycast"
        public static Vector2 gravity = new Vector2(0f, -9.81f);

        // Pairs touching after the last step, by collider ids, with whether they meet as triggers.
        static Dictionary<(int, int), Touch> touching = new Dictionary<(int, int), Touch>();

        class Touch {
            public Collider2D a, b;
            public bool trigger;
        }

        internal static void Reset() {
            gravity = new Vector2(0f, -9.81f);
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

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) {
            RaycastHit2D best = new RaycastHit2D();
            Vector2 dir = direction.normalized;
            float nearest = distance;
            foreach (Collider2D c in Colliders(layerMask)) {
                float d;
                Vector2 normal;
                if (c.Shape().Raycast(origin, dir, nearest, out d, out normal) && (best.collider == null || d < best.distance)) {
                    nearest = d;
                    best.collider = c;
                    best.distance = d;
                    best.point = origin + dir * d;
                    best.normal = normal;
                    best.fraction = float.IsInfinity(distance) ? 0f : d / distance;
                }
            }
            return best;
        }

        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers) {
            return Raycast(start, end - start, (end - start).magnitude, layerMask);
        }

        public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers) {
            foreach (Collider2D c in Colliders(layerMask)) {
                if (c.Shape().Contains(point)) {
                    return c;
                }
            }
            return null;
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers) {
            Shape2D circle = Shape2D.Circle(point, radius);
            foreach (Collider2D c in Colliders(layerMask)) {
                Vector2 p, n;
                if (Shape2D.Overlap(circle, c.Shape(), out p, out n)) {
                    return c;
                }
            }
            return null;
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
            Dictionary<(int, int), Touch> now = new Dictionary<(int, int), Touch>();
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
                    int lo = Math.Min(i, j), hi = Math.Max(i, j);
                    var key = (all[lo].id, all[hi].id);
                    Touch t = new Touch();
                    t.a = all[lo];
                    t.b = all[hi];
                    t.trigger = trigger;
                    now[key] = t;
                    if (lo != i) {
                        normal = -normal;   // Overlap gave it toward i; the pair is kept as (lo, hi)
                    }
                    Notify(t, touching.ContainsKey(key) ? "Stay" : "Enter", point, normal);
                }
            }
            foreach (var pair in touching) {
                if (!now.ContainsKey(pair.Key) && pair.Value.a && pair.Value.b) {
                    Notify(pair.Value, "Exit", Vector2.zero, Vector2.zero);
                }
            }
            touching = now;
        }

        static bool InPlay(Collider2D c) {
            return c && c.enabled && c.gameObject.activeInHierarchy;
        }

        static void Notify(Touch t, string phase, Vector2 point, Vector2 normal) {
            if (t.trigger) {
                Tell(t.a, "OnTrigger" + phase + "2D", t.b);
                Tell(t.b, "OnTrigger" + phase + "2D", t.a);
            } else {
                bool exit = phase == "Exit";
                Tell(t.a, "OnCollision" + phase + "2D", Hit(t.a, t.b, point, normal, exit));
                Tell(t.b, "OnCollision" + phase + "2D", Hit(t.b, t.a, point, -normal, exit));
            }
        }

        // The collision as self's object sees it: normal points away from other.
        static Collision2D Hit(Collider2D self, Collider2D other, Vector2 point, Vector2 normal, bool exit) {
            Rigidbody2D mine = self.attachedRigidbody, theirs = other.attachedRigidbody;
            Collision2D c = new Collision2D();
            c.collider = other;
            c.rigidbody = theirs;
            c.gameObject = other.gameObject;
            c.relativeVelocity = (theirs != null ? theirs.velocity : Vector2.zero) - (mine != null ? mine.velocity : Vector2.zero);
            ContactPoint2D contact = new ContactPoint2D();
            contact.point = point;
            contact.normal = normal;
            contact.collider = other;
            contact.otherCollider = self;
            c.contacts = exit ? new ContactPoint2D[0] : new ContactPoint2D[] { contact };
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
