// Stand-in for UnityEngine.Screen (Unity engine): the screen size in pixels, an iPhone 5's landscape
// screen.
namespace UnityEngine {
    public static class Screen {
        public static int width { get { return 1136; } }
        public static int height { get { return 640; } }
    }
}
