// Stand-in for UnityEngine.Material (Unity engine): draws nothing, so the shader and the shader
// properties the game sets are not kept (nothing reads them back).
namespace UnityEngine {
    public class Material : Object {
        public Material(Shader shader) {
        }

        public void SetColor(string propertyName, Color color) { }
        public void SetFloat(string propertyName, float value) { }
    }
}
