// Stand-in for NGUI's UITweener (NGUI 3.x): a one-shot tween run over time in Update.
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
    public enum Method { Linear, EaseInOut }

    public Method method = Method.Linear;
    public AnimationCurve animationCurve; // none: the factor as it is
    public bool ignoreTimeScale = true;
    public float duration = 1f;

    float mFactor;

    // Gets or adds the tween on the object and starts it from the beginning.
    public static T Begin<T>(GameObject go, float duration) where T : UITweener {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.enabled = true;
        return comp;
    }

    void Update() {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        mFactor += duration > 0f ? delta / duration : 1f;
        if (mFactor >= 1f) {
            mFactor = 1f;
            enabled = false;
        }
        Sample(mFactor);
    }

    // Applies the tween at a factor from 0 to 1, shaped by the method and the curve.
    public void Sample(float factor) {
        float val = Mathf.Clamp01(factor);
        if (method == Method.EaseInOut) val -= Mathf.Sin(val * 2f * Mathf.PI) / (2f * Mathf.PI);
        OnUpdate(animationCurve != null ? animationCurve.Evaluate(val) : val);
    }

    protected abstract void OnUpdate(float factor);
}
