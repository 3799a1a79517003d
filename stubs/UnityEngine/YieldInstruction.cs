// Stand-in for UnityEngine.YieldInstruction and the waits a coroutine yields (Unity engine):
// WaitForSeconds (scaled time), WaitForEndOfFrame and WaitForFixedUpdate.
namespace UnityEngine {
    public class YieldInstruction {
    }

    public sealed class WaitForSeconds : YieldInstruction {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction {
    }
}
