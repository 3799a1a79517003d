// Stand-in for UnityEngine.GUILayoutUtility (Unity IMGUI): layout does nothing, so every laid-out
// rectangle is empty, at the origin.
namespace UnityEngine {
    public static class GUILayoutUtility {
        public static Rect GetLastRect() { return new Rect(0f, 0f, 0f, 0f); }
    }
}
