// Stand-in for UnityEngine.AnimationCurve (Unity engine): the one curve the code makes, EaseInOut,
// a flat-tangent Hermite segment between two keys, clamped at both ends as Unity's default wrap
// mode does.
namespace UnityEngine {
    public class AnimationCurve {
        float timeStart, valueStart, timeEnd, valueEnd;

        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd) {
            AnimationCurve curve = new AnimationCurve();
            curve.timeStart = timeStart;
            curve.valueStart = valueStart;
            curve.timeEnd = timeEnd;
            curve.valueEnd = valueEnd;
            return curve;
        }

        public float Evaluate(float time) {
            if (time <= timeStart) {
                return valueStart;
            }
            float s = Mathf.Clamp01((time - timeStart) / (timeEnd - timeStart));
            return valueStart + (valueEnd - valueStart) * s * s * (3f - 2f * s);
        }
    }
}
