// Stand-in for UnityEngine.AudioLowPassFilter (Unity engine): filters nothing; keeps its cutoff.
namespace UnityEngine {
    public sealed class AudioLowPassFilter : Behaviour {
        public float cutoffFrequency = 5000f;
    }
}
