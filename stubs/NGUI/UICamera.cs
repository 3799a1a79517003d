// Stand-in for NGUI's UICamera (NGUI 3.x): the UI camera, and the host's taps and drags sent to objects as NGUI sends touches.
using UnityEngine;

public class UICamera : MonoBehaviour {
    public static Camera currentCamera;
    public static GameObject hoveredObject; // what the finger on the screen is on, while it is down

    // The host's tap on the active object of that name with an enabled collider (what NGUI's ray
    // would hit): OnPress(true), OnPress(false) and OnClick go to its scripts. False when there is none.
    public static bool Tap(string objectName) {
        return Press(objectName, true, false);
    }

    // The host's finger down on that object, or lifted from it (or both, in turn).
    public static bool Press(string objectName, params bool[] downs) {
        foreach (Collider c in UnityEngine.Object.FindObjectsOfType(typeof(Collider))) {
            if (c.name != objectName || !c.enabled) continue;
            foreach (bool down in downs) Send(c.gameObject, down);
            return true;
        }
        return false;
    }

    // The host's finger on the screen has no place there, so NGUI's ray surely meets only a box
    // collider as large as the UI screen (screenSize), such as a popup's tap-anywhere box: that
    // takes the touch, and is hoveredObject while the finger is down.
    public static void Touch(bool down, Vector2 screenSize) {
        foreach (BoxCollider c in UnityEngine.Object.FindObjectsOfType(typeof(BoxCollider))) {
            Vector3 size = Vector3.Scale(c.size, c.transform.lossyScale);
            if (down && c.enabled && size.x >= screenSize.x && size.y >= screenSize.y) hoveredObject = c.gameObject;
        }
        if (hoveredObject != null) Send(hoveredObject, down);
    }

    // OnPress goes to the object's scripts, and OnClick as the finger lifts.
    static void Send(GameObject go, bool down) {
        go.SendMessage("OnPress", down);
        if (down) return;
        go.SendMessage("OnClick");
        hoveredObject = null;
    }

    // The host's drag of delta pixels (UI units at this screen's height) goes to the active scroll views.
    public static void Drag(Vector2 delta) {
        foreach (UIScrollView view in UnityEngine.Object.FindObjectsOfType(typeof(UIScrollView))) view.Drag(delta);
    }
}
