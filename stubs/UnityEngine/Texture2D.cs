// Stand-in for UnityEngine.Texture2D (Unity engine): a blank placeholder of the right size.
namespace UnityEngine {
    public class Texture2D : Texture {
        public Texture2D(int width, int height) {
            this.width = width;
            this.height = height;
        }
    }
}
