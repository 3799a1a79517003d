// Stand-in for UnityEngine.Texture (Unity engine): a blank image; the game only passes it on.
namespace UnityEngine {
    public class Texture : Object {
    }
}
