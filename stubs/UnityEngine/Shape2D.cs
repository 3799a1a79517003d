// Stand-in geometry for Unity's 2D physics (internal): a collider's outline in world space (a circle,
// a closed polygon or an open edge chain) with ray, point and overlap tests.
using System;

namespace UnityEngine {
    internal sealed class Shape2D {
        internal bool circle;
        internal Vector2 center;
        internal float radius;
        internal Vector2[] points;   // polygon corners or edge chain
        internal bool closed;        // has an inside
        internal Vector2 min, max;   // world box

        internal static Shape2D Circle(Vector2 center, float radius) {
            Shape2D s = new Shape2D();
            s.circle = true;
            s.center = center;
            s.radius = radius;
            s.min = new Vector2(center.x - radius, center.y - radius);
            s.max = new Vector2(center.x + radius, center.y + radius);
            return s;
        }

        internal static Shape2D Outline(Vector2[] points, bool closed) {
            Shape2D s = new Shape2D();
            s.points = points;
            s.closed = closed;
            s.min = s.max = points[0];
            Vector2 sum = Vector2.zero;
            foreach (Vector2 p in points) {
                s.min = new Vector2(Math.Min(s.min.x, p.x), Math.Min(s.min.y, p.y));
                s.max = new Vector2(Math.Max(s.max.x, p.x), Math.Max(s.max.y, p.y));
                sum += p;
            }
            s.center = sum / points.Length;
            return s;
        }

        int Segments { get { return closed ? points.Length : points.Length - 1; } }
        Vector2 From(int i) { return points[i]; }
        Vector2 To(int i) { return points[(i + 1) % points.Length]; }

        static float Dot(Vector2 a, Vector2 b) { return a.x * b.x + a.y * b.y; }
        static float Cross(Vector2 a, Vector2 b) { return a.x * b.y - a.y * b.x; }
        static Vector2 Dir(Vector2 v) { return v.sqrMagnitude > 1e-12f ? v.normalized : Vector2.up; }

        internal bool Contains(Vector2 p) {
            if (circle) {
                return (p - center).sqrMagnitude <= radius * radius;
            }
            if (!closed) {
                return false;
            }
            bool inside = false;
            for (int i = 0; i < Segments; i++) {
                Vector2 a = From(i), b = To(i);
                if ((a.y > p.y) != (b.y > p.y) && p.x < a.x + (p.y - a.y) * (b.x - a.x) / (b.y - a.y)) {
                    inside = !inside;
                }
            }
            return inside;
        }

        // The nearest hit of a ray (unit direction) within maxDistance. A ray that starts inside
        // hits at once, facing back along the ray, as Unity's 2D raycasts do.
        internal bool Raycast(Vector2 origin, Vector2 dir, float maxDistance, out float distance, out Vector2 normal) {
            distance = 0f;
            normal = -dir;
            if (Contains(origin)) {
                return true;
            }
            if (circle) {
                Vector2 m = origin - center;
                float b = Dot(m, dir), c = Dot(m, m) - radius * radius;
                float disc = b * b - c;
                if (disc < 0f) {
                    return false;
                }
                distance = -b - (float)Math.Sqrt(disc);
                if (distance < 0f || distance > maxDistance) {
                    return false;
                }
                normal = Dir(origin + dir * distance - center);
                return true;
            }
            bool hit = false;
            distance = maxDistance;
            for (int i = 0; i < Segments; i++) {
                Vector2 a = From(i), e = To(i) - a;
                float denom = Cross(dir, e);
                if (Math.Abs(denom) < 1e-12f) {
                    continue;   // parallel
                }
                float t = Cross(a - origin, e) / denom;
                float u = Cross(a - origin, dir) / denom;
                if (t >= 0f && t <= distance && u >= 0f && u <= 1f) {
                    distance = t;
                    Vector2 n = Dir(new Vector2(-e.y, e.x));
                    normal = Dot(n, dir) > 0f ? -n : n;
                    hit = true;
                }
            }
            return hit;
        }

        // Whether two shapes touch, with a contact point and the normal that points from b toward a.
        // Two edge chains never touch, as in Box2D.
        internal static bool Overlap(Shape2D a, Shape2D b, out Vector2 point, out Vector2 normal) {
            point = normal = Vector2.zero;
            // Only the bare outlines are tested. Unity's 2D physics also treats shapes within its
            // small contact offset (Physics2D.defaultContactOffset) as touching, so near misses
            // can differ.
            if (a.max.x < b.min.x || b.max.x < a.min.x || a.max.y < b.min.y || b.max.y < a.min.y) {
                return false;
            }
            if (a.circle && b.circle) {
                Vector2 d = a.center - b.center;
                if (d.magnitude > a.radius + b.radius) {
                    return false;
                }
                normal = Dir(d);
                point = b.center + normal * b.radius;
                return true;
            }
            if (a.circle || b.circle) {
                bool flip = b.circle;
                if (!CircleTouches(flip ? b : a, flip ? a : b, out point, out normal)) {
                    return false;
                }
                if (flip) {
                    normal = -normal;
                }
                return true;
            }
            if (!a.closed && !b.closed) {
                return false;
            }
            for (int i = 0; i < a.Segments; i++) {
                for (int j = 0; j < b.Segments; j++) {
                    Vector2 p = a.From(i), r = a.To(i) - p, q = b.From(j), s = b.To(j) - q;
                    float denom = Cross(r, s);
                    if (Math.Abs(denom) < 1e-12f) {
                        continue;
                    }
                    float t = Cross(q - p, s) / denom, u = Cross(q - p, r) / denom;
                    if (t >= 0f && t <= 1f && u >= 0f && u <= 1f) {
                        point = p + r * t;
                        Vector2 n = Dir(new Vector2(-s.y, s.x));
                        normal = Dot(n, a.center - point) < 0f ? -n : n;
                        return true;
                    }
                }
            }
            // No crossing: one may hold the other whole.
            if (b.Contains(a.points[0]) || a.Contains(b.points[0])) {
                point = b.Contains(a.points[0]) ? a.points[0] : b.points[0];
                normal = Dir(a.center - b.center);
                return true;
            }
            return false;
        }

        // A circle against an outline; the normal points from the outline toward the circle.
        static bool CircleTouches(Shape2D c, Shape2D o, out Vector2 point, out Vector2 normal) {
            point = o.points[0];
            float best = float.MaxValue;
            for (int i = 0; i < o.Segments; i++) {
                Vector2 a = o.From(i), e = o.To(i) - a;
                float t = e.sqrMagnitude > 0f ? Math.Max(0f, Math.Min(1f, Dot(c.center - a, e) / e.sqrMagnitude)) : 0f;
                Vector2 q = a + e * t;
                float d = (c.center - q).sqrMagnitude;
                if (d < best) {
                    best = d;
                    point = q;
                }
            }
            bool inside = o.Contains(c.center);
            normal = inside ? Dir(point - c.center) : Dir(c.center - point);
            return inside || best <= c.radius * c.radius;
        }
    }
}
