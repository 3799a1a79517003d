// Stand-in for UnityEngine.Collider (Unity engine): a 3D collider, kept as a plain component (NGUI's
// buttons use one to take taps).
namespace UnityEngine {
    public class Collider : Component {
        public bool enabled = true;
    }
}
