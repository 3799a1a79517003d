// Stand-in for UnityEngine.Shader (Unity engine): a named blank shader; there are no shader files,
// so Find hands out a shader with the asked name.
namespace UnityEngine {
    public sealed class Shader : Object {
        public static Shader Find(string name) {
            Shader s = new Shader();
            s.name = name;
            return s;
        }
    }
}
