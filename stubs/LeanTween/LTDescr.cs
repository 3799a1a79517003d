// Stand-in for LeanTween's LTDescr (LeanTween 2.x): one running tween and its chained setters.
using System;
using UnityEngine;

public class LTDescr {
    internal enum Kind { Value, Path, MoveLocal, MoveLocalX, MoveLocalY, MoveX, MoveY, RotateX, RotateY, RotateZ, Scale }

    internal GameObject obj;
    internal Kind kind;
    internal Vector3 from, to;
    internal Vector3[] path;
    internal bool hasFrom, started, alive = true;
    internal float time, passed, delay;
    internal bool useEstimatedTime;
    internal LeanTweenType ease = LeanTweenType.linear;
    internal AnimationCurve curve;
    internal Action onComplete;
    internal Action<object> onCompleteObject;
    internal object onCompleteParam;
    internal Action<float> onUpdateFloat;
    internal Action<float, object> onUpdateFloatObject;
    internal object onUpdateParam;
    internal string onUpdateName; // a method on the object's scripts, called with the value

    public LTDescr setEase(LeanTweenType easeType) {
        ease = easeType;
        curve = null;
        return this;
    }

    public LTDescr setEase(AnimationCurve easeCurve) {
        curve = easeCurve;
        return this;
    }

    public LTDescr setDelay(float delay) {
        this.delay = delay;
        return this;
    }

    // Unscaled time, so the tween runs while the game is paused.
    public LTDescr setUseEstimatedTime(bool useEstimatedTime) {
        this.useEstimatedTime = useEstimatedTime;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete) {
        this.onComplete = onComplete;
        return this;
    }

    public LTDescr setOnComplete(Action<object> onComplete) {
        onCompleteObject = onComplete;
        return this;
    }

    public LTDescr setOnCompleteParam(object param) {
        onCompleteParam = param;
        return this;
    }

    public LTDescr setOnUpdate(Action<float> onUpdate) {
        onUpdateFloat = onUpdate;
        return this;
    }

    public LTDescr setOnUpdateParam(object param) {
        onUpdateParam = param;
        return this;
    }

    // The eased share of the way from start to end (back and elastic go past 0 and 1).
    internal float Ease(float t) {
        if (curve != null) return curve.Evaluate(t);
        const float s = 1.70158f;
        switch (ease) {
            case LeanTweenType.easeOutQuad: return -t * (t - 2f);
            case LeanTweenType.easeInQuad: return t * t;
            case LeanTweenType.easeInOutQuad: return t < 0.5f ? 2f * t * t : -2f * t * t + 4f * t - 1f;
            case LeanTweenType.easeInOutCubic: return t < 0.5f ? 4f * t * t * t : 1f + 4f * (t - 1f) * (t - 1f) * (t - 1f);
            case LeanTweenType.easeInOutSine: return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
            case LeanTweenType.easeOutExpo: return 1f - Mathf.Pow(2f, -10f * t);
            case LeanTweenType.easeInBack: return t * t * ((s + 1f) * t - s);
            case LeanTweenType.easeOutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
            case LeanTweenType.easeOutElastic:
                if (t <= 0f || t >= 1f) return t;
                return Mathf.Pow(2f, -10f * t) * Mathf.Sin((t - 0.075f) * 2f * Mathf.PI / 0.3f) + 1f;
            // Any ease type not listed above runs linear in this stub, unlike LeanTween, which
            // eases types such as easeInCubic or easeOutBounce.
            default: return t;
        }
    }
}
