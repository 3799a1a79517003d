// Stand-in for UnityEngine.GUISkin (Unity IMGUI): the skin asset the debug menu sets; draws nothing.
namespace UnityEngine {
    public sealed class GUISkin : Object {
    }
}
