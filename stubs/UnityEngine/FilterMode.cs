// Stand-in for UnityEngine.FilterMode (Unity engine): the texture filtering mode the game names.
namespace UnityEngine {
    public enum FilterMode {
        Bilinear
    }
}
