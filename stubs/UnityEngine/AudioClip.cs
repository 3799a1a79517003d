// Stand-in for UnityEngine.AudioClip (Unity engine): a blank placeholder clip that holds no sound,
// only its length.
namespace UnityEngine {
    public sealed class AudioClip : Object {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.length = (float)lengthSamples / frequency;
            return clip;
        }
    }
}
