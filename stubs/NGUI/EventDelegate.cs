// Stand-in for NGUI's EventDelegate (NGUI 3.x): a callback, or a script's method by name (kept as the
// scene saves it, so that a copy calls its own script), run on request.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate {
    public delegate void Callback();

    Callback mCallback;
    MonoBehaviour mTarget;
    string mMethodName;

    public EventDelegate() {
    }

    public EventDelegate(Callback call) {
        mCallback = call;
    }

    public EventDelegate(MonoBehaviour target, string methodName) {
        mTarget = target;
        mMethodName = methodName;
    }

    // Runs the callback, or else the method with its parameters' defaults; one that was never given
    // either (as the scene loads it) does nothing.
    public void Execute() {
        if (mCallback != null) mCallback();
        else if (mTarget != null) {
            MethodInfo m = mTarget.GetType().GetMethod(mMethodName);
            m.Invoke(mTarget, Array.ConvertAll(m.GetParameters(), p => p.DefaultValue));
        }
    }

    public static void Execute(List<EventDelegate> list) {
        foreach (EventDelegate del in list) del.Execute();
    }
}
