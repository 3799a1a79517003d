// Stand-in for UnityEngine.Time (Unity engine): game time that the host advances one frame at a
// time, 1/60 s (or 1/captureFramerate) a frame; realtimeSinceStartup is the host's unscaled time,
// not the wall clock, so that runs repeat.
namespace UnityEngine {
    public static class Time {
        internal static double now;          // scaled time at this frame
        internal static double unscaledNow;
        internal static double fixedNow;     // scaled time of the last fixed step
        internal static bool inFixedStep;
        static float frameDelta;

        // Inside FixedUpdate these give the fixed step, as in Unity.
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }
        public static float time { get { return (float)(inFixedStep ? fixedNow : now); } }

        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get { return (float)unscaledNow; } }
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static int frameCount { get; private set; }
        public static int captureFramerate { get; set; }

        public static float timeScale { get; set; }

        static Time() {
            Reset();
        }

        internal static void Reset() {
            now = unscaledNow = fixedNow = 0;
            inFixedStep = false;
            frameDelta = unscaledDeltaTime = 0f;
            timeScale = 1f;
            frameCount = 0;
            captureFramerate = 0;
        }

        internal static void NextFrame() {
            unscaledDeltaTime = captureFramerate > 0 ? 1f / captureFramerate : 1f / 60f;
            frameDelta = unscaledDeltaTime * timeScale;
            unscaledNow += unscaledDeltaTime;
            now += frameDelta;
            frameCount++;
        }

        // Enters the next fixed step if the frame's time has reached it.
        internal static bool NextFixedStep() {
            inFixedStep = fixedNow + fixedDeltaTime <= now + 1e-9;
            if (inFixedStep) {
                fixedNow += fixedDeltaTime;
            }
            return inFixedStep;
        }
    }
}
