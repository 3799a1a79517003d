// Stand-in for UnityEngine.Random (Unity engine): a seeded generator. The seed comes from the
// GAME_SEED setting, and the generator starts again from it when the host resets.
namespace UnityEngine {
    public static class Random {
        static System.Random rng;

        static Random() {
            Host.resetting += () => rng = null;
        }

        static System.Random Rng {
            get {
                if (rng == null) {
                    rng = new System.Random(Settings.seed);
                }
                return rng;
            }
        }

        // 0..1, both ends included.
        public static float value { get { return Rng.Next(0x1000001) / (float)0x1000000; } }

        // min included, max excluded (min when the range is empty).
        public static int Range(int min, int max) { return max > min ? Rng.Next(min, max) : min; }

        // Both ends included.
        public static float Range(float min, float max) { return min + (max - min) * value; }
    }
}
