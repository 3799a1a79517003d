// Stand-in for UnityEngine.AudioSource (Unity engine): plays nothing; keeps whether it plays and
// its volume and pitch. With no sound data there is no end, so it plays until stopped.
using System;

namespace UnityEngine {
    public sealed class AudioSource : Behaviour {
        public float volume = 1f;
        public float pitch = 1f;
        [NonSerialized] bool playing;

        public bool isPlaying { get { return playing; } }

        public void Play() { playing = true; }
        public void Stop() { playing = false; }
    }
}
