// Stand-in for UnityEngine.CircleCollider2D (Unity 4 engine): a circle of radius around the object's
// origin, scaled by the larger of the transform's x and y scale.
using System;

namespace UnityEngine {
    public sealed class CircleCollider2D : Collider2D {
        public float radius = 0.5f;

        internal override Shape2D Shape() {
            Vector3 scale = transform.lossyScale;
            return Shape2D.Circle(transform.position, radius * Math.Max(Math.Abs(scale.x), Math.Abs(scale.y)));
        }
    }
}
