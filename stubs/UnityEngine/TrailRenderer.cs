// Stand-in for UnityEngine.TrailRenderer (Unity engine): draws nothing; keeps its widths.
namespace UnityEngine {
    public class TrailRenderer : Renderer {
        public float startWidth = 1f;
        public float endWidth = 1f;
    }
}
