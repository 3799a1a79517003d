// Stand-in for UnityEngine.AudioSource (Unity engine): plays nothing; keeps whether it plays and
// its volume and pitch. A source with a clip that does not loop plays for the clip's length in
// real time; with no clip there is no end, so it plays until stopped.
using System;

namespace UnityEngine {
    public sealed class AudioSource : Behaviour {
        public float volume = 1f;
        public float pitch = 1f;
        public AudioClip clip;
        public bool loop;
        [NonSerialized] bool playing;
        [NonSerialized] double end;

        public bool isPlaying { get { return playing && (clip == null || loop || Time.unscaledNow < end); } }

        public void Play() {
            playing = true;
            if (clip != null) end = Time.unscaledNow + clip.length;
        }

        public void Stop() { playing = false; }
    }
}
