// Stand-in for UnityEngine.Light (Unity engine): lights nothing; keeps its colour.
namespace UnityEngine {
    public sealed class Light : Behaviour {
        public Color color = Color.white;
    }
}
