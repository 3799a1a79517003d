// Stand-in for UnityEngine.Texture (Unity engine): a blank image of a given size.
namespace UnityEngine {
    public class Texture : Object {
        public int width;
        public int height;
    }
}
