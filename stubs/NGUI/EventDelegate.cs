// Stand-in for NGUI's EventDelegate (NGUI 3.x): a callback, or a method named on a target script.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate {
    public delegate void Callback();

    public MonoBehaviour target;
    public string methodName;

    Callback mCallback;

    public EventDelegate() {
    }

    public EventDelegate(Callback call) {
        mCallback = call;
    }

    public EventDelegate(MonoBehaviour target, string methodName) {
        this.target = target;
        this.methodName = methodName;
    }

    // Runs the callback, or the target's method without parameters; false when there is none.
    public bool Execute() {
        if (mCallback != null) {
            mCallback();
            return true;
        }
        if (target == null || string.IsNullOrEmpty(methodName)) return false;
        for (Type t = target.GetType(); t != null; t = t.BaseType) {
            MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            if (m != null) {
                m.Invoke(target, null);
                return true;
            }
        }
        Debug.LogError("Could not find method '" + methodName + "' on " + target.GetType());
        return false;
    }

    public static void Execute(List<EventDelegate> list) {
        if (list == null) return;
        foreach (EventDelegate del in list.ToArray()) {
            if (del != null) del.Execute();
        }
    }
}
