// Stand-in for UnityEngine.MeshFilter (Unity engine): holds the mesh of its object.
using System;

namespace UnityEngine {
    public class MeshFilter : Component {
        public Mesh sharedMesh;
        [NonSerialized] Mesh ownMesh;   // a clone makes its own

        // Reading gives this filter its own copy of the shared mesh (a new one if there is none),
        // so that changes do not reach other users of the shared mesh.
        public Mesh mesh {
            get {
                if (ownMesh == null || ownMesh != sharedMesh) {
                    ownMesh = sharedMesh != null ? sharedMesh.Copy() : new Mesh();
                    sharedMesh = ownMesh;
                }
                return ownMesh;
            }
        }
    }
}
