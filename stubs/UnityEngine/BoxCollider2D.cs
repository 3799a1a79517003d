// Stand-in for UnityEngine.BoxCollider2D (Unity 4 engine): a box of size around the object's origin,
// turned and scaled with the transform.
namespace UnityEngine {
    public sealed class BoxCollider2D : Collider2D {
        public Vector2 size = new Vector2(1f, 1f);

        internal override Shape2D Shape() {
            Vector2 h = size * 0.5f;
            return Shape2D.Outline(World(new Vector2[] {
                new Vector2(-h.x, -h.y), new Vector2(h.x, -h.y), new Vector2(h.x, h.y), new Vector2(-h.x, h.y)
            }), true);
        }
    }
}
