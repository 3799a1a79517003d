// Stand-in for NGUI's UIToggle (NGUI 3.x): a checkbox whose value flips on a click and runs onChange.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour {
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public bool startsActive;

    bool mIsActive;
    bool mStarted;

    public bool value {
        get { return mStarted ? mIsActive : startsActive; }
        set {
            if (!mStarted) {
                startsActive = value;
                return;
            }
            if (mIsActive == value) return;
            mIsActive = value;
            EventDelegate.Execute(onChange);
        }
    }

    void Start() {
        mStarted = true;
        mIsActive = startsActive;
    }

    void OnClick() {
        if (enabled) value = !value;
    }
}
