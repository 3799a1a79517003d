// Stand-in for UnityEngine.GUI (Unity IMGUI): draws nothing. A button reports a click only when the
// host has queued one for its label (Host.Click). What the controls show is kept, a line each, in
// `lines` for the frame being drawn, so that the host can print the screen.
using System.Collections.Generic;

namespace UnityEngine {
    public static class GUI {
        public static int depth;
        public static Matrix4x4 matrix;
        public static GUISkin skin;
        public static Color contentColor = Color.white;
        static List<string> shown = new List<string>();
        static int linesFrame = -1;
        internal static int sliders;   // the sliders drawn so far this frame
        static bool mEnabled = true;

        static GUI() {
            Host.resetting += () => {
                shown.Clear();
                linesFrame = -1;
                mEnabled = true;
            };
        }

        // Unity turns controls back on at the start of each GUI pass.
        public static bool enabled {
            set {
                NewFrame();
                mEnabled = value;
            }
        }

        // What the controls showed in this frame's OnGUI; empty when nothing was drawn this frame.
        internal static List<string> lines {
            get {
                NewFrame();
                return shown;
            }
        }

        static void NewFrame() {
            if (linesFrame != Time.frameCount) {
                linesFrame = Time.frameCount;
                shown.Clear();
                mEnabled = true;
                sliders = 0;
            }
        }

        internal static void Show(string line) {
            NewFrame();
            shown.Add(line);
        }

        // Takes a queued click for this label, unless controls are turned off.
        internal static bool Clicked(string label) {
            NewFrame();
            return mEnabled && Host.guiClicks.Remove(label);
        }

        public static bool Button(Rect position, string text) {
            Show("[" + text + "]");
            return Clicked(text);
        }

        public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, text); }
    }
}
