// Stand-in for NGUI's EventDelegate (NGUI 3.x): a callback, or a target's method (its parameters at their
// defaults), run on request.
using System;
using System.Collections.Generic;

[Serializable]
public class EventDelegate {
    public delegate void Callback();

    Callback mCallback;
    UnityEngine.MonoBehaviour mTarget;
    string mMethodName;

    public EventDelegate() {
    }

    public EventDelegate(Callback call) {
        mCallback = call;
    }

    public EventDelegate(UnityEngine.MonoBehaviour target, string methodName) {
        mTarget = target;
        mMethodName = methodName;
    }

    // Runs the callback; one that was never given one (as the scene loads it) does nothing.
    public void Execute() {
        if (mCallback != null) mCallback();
        else if (mTarget != null) {
            System.Reflection.MethodInfo m = mTarget.GetType().GetMethod(mMethodName);
            m.Invoke(mTarget, Array.ConvertAll(m.GetParameters(), p => p.DefaultValue));
        }
    }

    public static void Execute(List<EventDelegate> list) {
        foreach (EventDelegate del in list) del.Execute();
    }
}
