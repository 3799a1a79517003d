// Stand-in for UnityEngine.RenderSettings (Unity engine): keeps the scene's ambient and fog values
// the game sets; Unity's defaults again after a host reset.
namespace UnityEngine {
    public static class RenderSettings {
        public static Color ambientLight;
        public static Color fogColor;
        public static float fogDensity;

        static RenderSettings() {
            Host.resetting += Defaults;
            Defaults();
        }

        static void Defaults() {
            ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
            fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
            fogDensity = 0.01f;
        }
    }
}
