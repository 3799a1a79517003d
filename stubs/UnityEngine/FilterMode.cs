// Stand-in for UnityEngine.FilterMode (Unity engine): texture filtering modes, in Unity's order.
namespace UnityEngine {
    public enum FilterMode {
        Point, Bilinear, Trilinear
    }
}
