// Stand-in for NGUI's EventDelegate (NGUI 3.x): a callback run on request.
using System;
using System.Collections.Generic;

[Serializable]
public class EventDelegate {
    public delegate void Callback();

    Callback mCallback;

    public EventDelegate() {
    }

    public EventDelegate(Callback call) {
        mCallback = call;
    }

    // Runs the callback; one that was never given one (as the scene loads it) does nothing.
    public void Execute() {
        if (mCallback != null) mCallback();
    }

    public static void Execute(List<EventDelegate> list) {
        foreach (EventDelegate del in list) del.Execute();
    }
}
