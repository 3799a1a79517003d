// Stand-in for UnityEngine.WaitForFixedUpdate (Unity engine): a coroutine yields it to go on after
// the next fixed step.
namespace UnityEngine {
    public sealed class WaitForFixedUpdate {
    }
}
