// Stand-in for UnityEngine.BoxCollider (Unity engine): a 3D box collider's centre and size, kept.
namespace UnityEngine {
    public class BoxCollider : Collider {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }
}
