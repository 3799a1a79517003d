// Stand-in for UnityEngine.Screen (Unity engine): the screen size in pixels, an iPhone 5's landscape
// screen unless the host sets another.
namespace UnityEngine {
    public static class Screen {
        public static int width { get; internal set; } = 1136;
        public static int height { get; internal set; } = 640;
    }
}
