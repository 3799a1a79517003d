// Stand-in for NGUI's UIEventListener (NGUI 3.x): passes the object's clicks to a delegate.
using UnityEngine;

public class UIEventListener : MonoBehaviour {
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    void OnClick() {
        if (onClick != null) onClick(gameObject);
    }

    public static UIEventListener Get(GameObject go) {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}
