// Stand-in for UnityEngine.Material (Unity engine): draws nothing; keeps the shader properties the
// game sets, by name.
using System.Collections.Generic;

namespace UnityEngine {
    public class Material : Object {
        public Shader shader;
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        Dictionary<string, float> floats = new Dictionary<string, float>();

        public Material(Shader shader) {
            this.shader = shader;
        }

        public Material(Material source) {
            name = source.name;
            shader = source.shader;
            colors = new Dictionary<string, Color>(source.colors);
            floats = new Dictionary<string, float>(source.floats);
        }

        public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
        public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
    }
}

