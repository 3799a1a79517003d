// Stand-in for UnityEngine.QualitySettings (Unity engine): keeps the anti-aliasing level and texture
// limit the game sets; back to none and full size after a host reset.
namespace UnityEngine {
    public static class QualitySettings {
        public static int antiAliasing;
        public static int masterTextureLimit;

        static QualitySettings() {
            Host.resetting += () => {
                antiAliasing = 0;
                masterTextureLimit = 0;
            };
        }
    }
}
