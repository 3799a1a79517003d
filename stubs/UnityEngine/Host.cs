// Stand-in host for the Unity engine's player (not a Unity type): Play and the tests drive the frames,
// the finger and the debug menu's clicks through it.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public static class Host {
        // Application.LoadLevel(i) clears the scene (but DontDestroyOnLoad objects), then calls this
        // so that the host builds level i again; OnLevelWasLoaded(i) follows.
        public static Action<int> buildLevel;
        // Raised by Reset() so that other stand-ins clear their statics.
        public static event Action resetting;

        public static bool mouseDown;
        public static Vector3 mousePosition;

        // Labels of the IMGUI buttons and toggles the host has clicked; GUI/GUILayout take them out,
        // and what is left is dropped after the frame's OnGUI.
        internal static List<string> guiClicks = new List<string>();
        // Values the host has slid IMGUI sliders to, by the slider's number in the frame (from 1).
        internal static Dictionary<int, float> guiSlides = new Dictionary<int, float>();

        // What the IMGUI calls wrote in the last frame (the debug menu's lines), for the host to print.
        public static IEnumerable<string> guiLines { get { return GUI.lines; } }

        // Destroys every object at once (no messages) and clears the engine's statics, for tests.
        public static void Reset() {
            Settings.Load();
            Scene.Clear();
            Time.Reset();
            Input.Reset();
            Application.Reset();
            Physics2D.Reset();
            mouseDown = false;
            mousePosition = Vector3.zero;
            guiClicks.Clear();
            guiSlides.Clear();
            if (resetting != null) {
                resetting();
            }
        }

        // One whole frame: dt = 1/60 s (or 1/captureFramerate) times timeScale.
        public static void Frame() {
            Scene.Frame();
        }

        // Frames at 60 a second (or at the capture rate) for that many unscaled seconds.
        public static void Run(float seconds) {
            double end = Time.unscaledNow + seconds - 1e-6;
            while (Time.unscaledNow < end) {
                Scene.Frame();
            }
        }

        // Queues a click on the IMGUI button or toggle with that label for the next OnGUI.
        public static void Click(string label) {
            guiClicks.Add(label);
        }

        // Slides the Nth IMGUI slider of the next OnGUI to value.
        public static void Slide(int n, float value) {
            guiSlides[n] = value;
        }

        // Sends OnApplicationQuit, as closing the app does.
        public static void Quit() {
            Scene.Broadcast("OnApplicationQuit");
        }
    }
}
