// Stand-in for UnityEngine.Texture2D (Unity engine): a blank placeholder; the game only passes it on.
namespace UnityEngine {
    public class Texture2D : Texture {
    }
}
