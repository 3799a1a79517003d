// Stand-in for UnityEngine.GUIStyle (Unity IMGUI): a style named by a string, as the game passes them.
namespace UnityEngine {
    public class GUIStyle {
        public string name;

        public static implicit operator GUIStyle(string name) {
            GUIStyle style = new GUIStyle();
            style.name = name;
            return style;
        }
    }
}
