// Stand-in for UnityEngine.Rect (Unity engine): a plain rectangle value.
namespace UnityEngine {
    public struct Rect {
        public float x;
        public float y;
        public float width;

        // Nothing reads the height back, so it is not kept.
        public Rect(float x, float y, float width, float height) {
            this.x = x;
            this.y = y;
            this.width = width;
        }
    }
}
