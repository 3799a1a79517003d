// Stand-in for NGUI's UIToggle (NGUI 3.x): a checkbox that a click flips; a change of value runs onChange.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour {
    public List<EventDelegate> onChange = new List<EventDelegate>();

    bool mValue;

    public bool value {
        get { return mValue; }
        set {
            if (mValue == value) return;
            mValue = value;
            EventDelegate.Execute(onChange);
        }
    }

    void OnClick() {
        if (enabled) value = !value;
    }
}
