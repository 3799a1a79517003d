// Stand-in for UnityEngine.Renderer (Unity engine): draws nothing; keeps enabled and the material,
// and works out its world bounds and whether the main camera sees it.
namespace UnityEngine {
    public class Renderer : Component {
        public bool enabled = true;
        public Material sharedMaterial;

        // The game only sets it; the material set is the one drawn with.
        public Material material {
            set { sharedMaterial = value; }
        }

        // The mesh's box moved into the world by the transform; without a mesh, a unit box at
        // the position.
        public Bounds bounds {
            get {
                MeshFilter filter = GetComponent<MeshFilter>();
                Mesh mesh = filter != null ? filter.sharedMesh : null;
                if (mesh == null) {
                    return new Bounds(transform.position, Vector3.one);
                }
                Bounds local = mesh.bounds;
                Bounds world = new Bounds(transform.TransformPoint(local.min), Vector3.zero);
                for (int i = 1; i < 8; i++) {
                    Vector3 corner = local.center + Vector3.Scale(local.extents,
                        new Vector3((i & 1) == 0 ? -1f : 1f, (i & 2) == 0 ? -1f : 1f, (i & 4) == 0 ? -1f : 1f));
                    world.Encapsulate(transform.TransformPoint(corner));
                }
                return world;
            }
        }

        // True while enabled, active and some part of the bounds is inside the main camera's view.
        public bool isVisible {
            get {
                Camera cam = Camera.main;
                if (!enabled || !gameObject.activeInHierarchy || cam == null) {
                    return false;
                }
                Bounds b = bounds;
                for (int i = 0; i < 9; i++) {
                    Vector3 p = i == 8 ? b.center : b.center + Vector3.Scale(b.extents,
                        new Vector3((i & 1) == 0 ? -1f : 1f, (i & 2) == 0 ? -1f : 1f, (i & 4) == 0 ? -1f : 1f));
                    Vector3 v = cam.WorldToViewportPoint(p);
                    if (v.x >= 0f && v.x <= 1f && v.y >= 0f && v.y <= 1f && v.z >= cam.nearClipPlane && v.z <= cam.farClipPlane) {
                        return true;
                    }
                }
                return false;
            }
        }
    }
}
