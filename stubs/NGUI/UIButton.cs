// Stand-in for NGUI's UIButton with UIButtonColor (NGUI 3.x): colours by state, onClick run on a click.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour {
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public GameObject tweenTarget; // the widget that takes the state colours; this object when unset
    public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
    public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
    public Color disabledColor = Color.grey;

    bool mInit;
    Color mDefaultColor = Color.white;
    bool mEnabled = true; // used only when the button has no collider

    // The target widget's own colour until the game sets another.
    public Color defaultColor {
        get { Init(); return mDefaultColor; }
        set { Init(); mDefaultColor = value; UpdateColor(false); }
    }

    // As NGUI: a button is enabled when it and its collider are.
    public bool isEnabled {
        get {
            if (!enabled) return false;
            Collider c = GetComponent<Collider>();
            return c != null ? c.enabled : mEnabled;
        }
        set {
            Init();
            Collider c = GetComponent<Collider>();
            if (c != null) c.enabled = value;
            mEnabled = value;
            UpdateColor(false);
        }
    }

    void Init() {
        if (mInit) return;
        mInit = true;
        UIWidget w = Target();
        if (w != null) mDefaultColor = w.color;
    }

    UIWidget Target() {
        GameObject go = tweenTarget != null ? tweenTarget : gameObject;
        return go.GetComponent<UIWidget>();
    }

    void UpdateColor(bool isPressed) {
        UIWidget w = Target();
        if (w == null) return;
        w.color = !isEnabled ? disabledColor : isPressed ? pressed : mDefaultColor;
    }

    void OnPress(bool isDown) {
        Init();
        if (isEnabled) UpdateColor(isDown);
    }

    void OnClick() {
        if (isEnabled) EventDelegate.Execute(onClick);
    }
}
