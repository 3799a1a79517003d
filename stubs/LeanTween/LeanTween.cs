// Stand-in for LeanTween 2.x (Dented Pixel): tweens kept in a list and advanced every frame by a hidden runner.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LeanTween {
    static List<LTDescr> tweens = new List<LTDescr>();
    static GameObject runner;

    static LeanTween() {
        Host.resetting += () => { tweens.Clear(); runner = null; };
    }

    // The object that advances the tweens each frame; it survives level loads.
    class Runner : MonoBehaviour {
        void Update() {
            Step();
        }
    }

    static LTDescr Push(GameObject go, LTDescr.Kind kind, Vector3 to, float time) {
        if (runner == null) {
            runner = new GameObject("~LeanTween");
            runner.AddComponent<Runner>();
            UnityEngine.Object.DontDestroyOnLoad(runner);
        }
        LTDescr d = new LTDescr();
        d.obj = go;
        d.kind = kind;
        d.to = to;
        d.time = Mathf.Max(time, float.Epsilon);
        tweens.Add(d);
        return d;
    }

    static LTDescr Value(GameObject go, float from, float to, float time) {
        LTDescr d = Push(go, LTDescr.Kind.Value, new Vector3(to, 0f, 0f), time);
        d.from = new Vector3(from, 0f, 0f);
        d.hasFrom = true;
        return d;
    }

    public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time) {
        LTDescr d = Value(gameObject, from, to, time);
        d.onUpdateFloat = callOnUpdate;
        return d;
    }

    public static LTDescr value(GameObject gameObject, Action<float, object> callOnUpdate, float from, float to, float time) {
        LTDescr d = Value(gameObject, from, to, time);
        d.onUpdateFloatObject = callOnUpdate;
        return d;
    }

    // The method is called by name on the object's scripts; the only option read is "ease".
    public static LTDescr value(GameObject gameObject, string callOnUpdate, float from, float to, float time, object[] optional) {
        LTDescr d = Value(gameObject, from, to, time);
        d.onUpdateName = callOnUpdate;
        for (int i = 0; i + 1 < optional.Length; i += 2) {
            if ((string)optional[i] == "ease") d.setEase((LeanTweenType)optional[i + 1]);
        }
        return d;
    }

    // A bezier path: start, end handle, start handle, end (and more fours after it).
    public static LTDescr move(GameObject gameObject, Vector3[] path, float time) {
        LTDescr d = Push(gameObject, LTDescr.Kind.Path, new Vector3(1f, 0f, 0f), time);
        d.path = path;
        d.hasFrom = true;
        return d;
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time) {
        return Push(gameObject, LTDescr.Kind.MoveLocal, to, time);
    }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time) {
        return Push(gameObject, LTDescr.Kind.MoveLocalX, new Vector3(to, 0f, 0f), time);
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time) {
        return Push(gameObject, LTDescr.Kind.MoveLocalY, new Vector3(to, 0f, 0f), time);
    }

    public static LTDescr moveX(GameObject gameObject, float to, float time) {
        return Push(gameObject, LTDescr.Kind.MoveX, new Vector3(to, 0f, 0f), time);
    }

    public static LTDescr moveY(GameObject gameObject, float to, float time) {
        return Push(gameObject, LTDescr.Kind.MoveY, new Vector3(to, 0f, 0f), time);
    }

    public static LTDescr rotateX(GameObject gameObject, float to, float time) {
        return Push(gameObject, LTDescr.Kind.RotateX, new Vector3(to, 0f, 0f), time);
    }

    public static LTDescr rotateY(GameObject gameObject, float to, float time) {
        return Push(gameObject, LTDescr.Kind.RotateY, new Vector3(to, 0f, 0f), time);
    }

    public static LTDescr rotateZ(GameObject gameObject, float to, float time) {
        return Push(gameObject, LTDescr.Kind.RotateZ, new Vector3(to, 0f, 0f), time);
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time) {
        return Push(gameObject, LTDescr.Kind.Scale, to, time);
    }

    // Stops the object's tweens where they are, without their onComplete.
    public static void cancel(GameObject gameObject) {
        for (int i = tweens.Count - 1; i >= 0; i--) {
            if (tweens[i].obj == gameObject) {
                tweens[i].alive = false;
                tweens.RemoveAt(i);
            }
        }
    }

    static void Step() {
        foreach (LTDescr d in tweens.ToArray()) {
            if (!d.alive) continue;
            if (d.obj == null) { // destroyed
                tweens.Remove(d);
                continue;
            }
            float dt = d.useEstimatedTime ? Time.unscaledDeltaTime : Time.deltaTime;
            if (d.delay > 0f) {
                d.delay -= dt;
                continue;
            }
            Transform t = d.obj.transform;
            if (!d.started) {
                d.started = true;
                if (!d.hasFrom) d.from = Current(d, t);
                if (d.kind >= LTDescr.Kind.RotateX && d.kind <= LTDescr.Kind.RotateZ) d.to.x = ClosestRot(d.from.x, d.to.x);
            }
            d.passed = Mathf.Min(d.passed + dt, d.time);
            float e = d.Ease(d.passed / d.time);
            Vector3 v = d.from + (d.to - d.from) * e;
            Apply(d, t, v, e);
            if (d.onUpdateFloat != null) d.onUpdateFloat(v.x);
            if (d.onUpdateFloatObject != null) d.onUpdateFloatObject(v.x, d.onUpdateParam);
            if (d.onUpdateName != null) d.obj.SendMessage(d.onUpdateName, v.x);
            if (d.passed >= d.time && d.alive) {
                d.alive = false;
                tweens.Remove(d);
                if (d.onComplete != null) d.onComplete();
                else if (d.onCompleteObject != null) d.onCompleteObject(d.onCompleteParam);
            }
        }
    }

    static Vector3 Current(LTDescr d, Transform t) {
        switch (d.kind) {
            case LTDescr.Kind.MoveLocal: return t.localPosition;
            case LTDescr.Kind.MoveLocalX: return new Vector3(t.localPosition.x, 0f, 0f);
            case LTDescr.Kind.MoveLocalY: return new Vector3(t.localPosition.y, 0f, 0f);
            case LTDescr.Kind.MoveX: return new Vector3(t.position.x, 0f, 0f);
            case LTDescr.Kind.MoveY: return new Vector3(t.position.y, 0f, 0f);
            case LTDescr.Kind.RotateX: return new Vector3(t.eulerAngles.x, 0f, 0f);
            case LTDescr.Kind.RotateY: return new Vector3(t.eulerAngles.y, 0f, 0f);
            case LTDescr.Kind.RotateZ: return new Vector3(t.eulerAngles.z, 0f, 0f);
            default: return t.localScale;
        }
    }

    static void Apply(LTDescr d, Transform t, Vector3 v, float e) {
        Vector3 p;
        switch (d.kind) {
            case LTDescr.Kind.Path: t.position = Bezier(d.path, Mathf.Clamp01(e)); break;
            case LTDescr.Kind.MoveLocal: t.localPosition = v; break;
            case LTDescr.Kind.MoveLocalX: p = t.localPosition; p.x = v.x; t.localPosition = p; break;
            case LTDescr.Kind.MoveLocalY: p = t.localPosition; p.y = v.x; t.localPosition = p; break;
            case LTDescr.Kind.MoveX: p = t.position; p.x = v.x; t.position = p; break;
            case LTDescr.Kind.MoveY: p = t.position; p.y = v.x; t.position = p; break;
            case LTDescr.Kind.RotateX: p = t.eulerAngles; p.x = v.x; t.eulerAngles = p; break;
            case LTDescr.Kind.RotateY: p = t.eulerAngles; p.y = v.x; t.eulerAngles = p; break;
            case LTDescr.Kind.RotateZ: p = t.eulerAngles; p.z = v.x; t.eulerAngles = p; break;
            case LTDescr.Kind.Scale: t.localScale = v; break;
        }
    }

    // Cubic bezier through each four points (start, end handle, start handle, end), evenly shared out.
    static Vector3 Bezier(Vector3[] pts, float r) {
        // Each curve gets an equal share of the time here, unlike LeanTween, which shares the path
        // out by each curve's length.
        int count = pts.Length / 4;
        int i = Mathf.Min((int)(r * count), count - 1);
        float t = r * count - i, u = 1f - t;
        Vector3 a = pts[i * 4], c1 = pts[i * 4 + 2], c2 = pts[i * 4 + 1], b = pts[i * 4 + 3];
        return a * (u * u * u) + c1 * (3f * u * u * t) + c2 * (3f * u * t * t) + b * (t * t * t);
    }

    // The target angle nearest the start, so a rotation never goes the long way round.
    static float ClosestRot(float from, float to) {
        float minus = to - 360f, plus = to + 360f;
        float d = Mathf.Abs(to - from), dm = Mathf.Abs(minus - from), dp = Mathf.Abs(plus - from);
        if (d < dm && d < dp) return to;
        return dm < dp ? minus : plus;
    }
}
