// Stand-in for UnityEngine.GUIStyle (Unity IMGUI): a style named by a string, as the game passes them;
// nothing is drawn, so the name is not kept.
namespace UnityEngine {
    public class GUIStyle {
        public static implicit operator GUIStyle(string name) {
            return new GUIStyle();
        }
    }
}
