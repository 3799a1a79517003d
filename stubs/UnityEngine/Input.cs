// Stand-in for UnityEngine.Input (Unity engine): mouse button 0 is the host's finger (Host.mouseDown),
// with down and up worked out frame to frame. No touches, no keyboard.
namespace UnityEngine {
    public static class Input {
        static bool held;
        static bool heldBefore;

        public static Vector3 mousePosition { get { return Host.mousePosition; } }

        public static bool GetMouseButton(int button) {
            return button == 0 && held;
        }

        public static bool GetMouseButtonDown(int button) {
            return button == 0 && held && !heldBefore;
        }

        public static bool GetMouseButtonUp(int button) {
            return button == 0 && !held && heldBefore;
        }

        internal static void NextFrame() {
            heldBefore = held;
            held = Host.mouseDown;
        }

        internal static void Reset() {
            held = heldBefore = false;
        }
    }
}
