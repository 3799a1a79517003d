// Stand-in for UnityEngine.GUILayoutOption (Unity IMGUI): a layout size hint; layout does nothing.
namespace UnityEngine {
    public sealed class GUILayoutOption {
    }
}
