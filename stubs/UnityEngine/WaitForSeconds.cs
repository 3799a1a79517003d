// Stand-in for UnityEngine.WaitForSeconds (Unity engine): a coroutine yields it to wait that many
// seconds of scaled time.
namespace UnityEngine {
    public sealed class WaitForSeconds {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }
}
