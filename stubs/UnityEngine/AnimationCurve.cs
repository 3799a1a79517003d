// Stand-in for UnityEngine.AnimationCurve (Unity engine): keys joined by Hermite segments, clamped
// at both ends, as Unity's default wrap mode does.
namespace UnityEngine {
    public class AnimationCurve {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys) {
            this.keys = keys;
        }

        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd) {
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, 0f), new Keyframe(timeEnd, valueEnd, 0f, 0f));
        }

        public float Evaluate(float time) {
            if (keys == null || keys.Length == 0) {
                return 0f;
            }
            if (time <= keys[0].time) {
                return keys[0].value;
            }
            for (int i = 1; i < keys.Length; i++) {
                Keyframe k0 = keys[i - 1], k1 = keys[i];
                if (time <= k1.time) {
                    float dt = k1.time - k0.time;
                    if (dt <= 0f) {
                        return k1.value;
                    }
                    float s = (time - k0.time) / dt, s2 = s * s, s3 = s2 * s;
                    return (2f * s3 - 3f * s2 + 1f) * k0.value + (s3 - 2f * s2 + s) * dt * k0.outTangent
                        + (-2f * s3 + 3f * s2) * k1.value + (s3 - s2) * dt * k1.inTangent;
                }
            }
            return keys[keys.Length - 1].value;
        }
    }
}
