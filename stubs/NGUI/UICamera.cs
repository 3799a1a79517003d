// Stand-in for NGUI's UICamera (NGUI 3.x): the UI camera, and the host's taps and drags sent to objects as NGUI sends touches.
using UnityEngine;

public class UICamera : MonoBehaviour {
    public static Camera currentCamera;
    public static GameObject hoveredObject; // the object being touched, while its messages go out

    void Awake() {
        currentCamera = GetComponent<Camera>();
    }

    // The host's tap on the active object of that name with an enabled collider (what NGUI's ray
    // would hit): OnPress(true), OnPress(false) and OnClick go to its scripts. False when there is none.
    public static bool Tap(string objectName) {
        foreach (Collider c in UnityEngine.Object.FindObjectsOfType(typeof(Collider))) {
            if (c.name != objectName || !c.enabled) continue;
            hoveredObject = c.gameObject;
            hoveredObject.SendMessage("OnPress", true);
            hoveredObject.SendMessage("OnPress", false);
            hoveredObject.SendMessage("OnClick");
            hoveredObject = null;
            return true;
        }
        return false;
    }

    // The host's drag of delta pixels (UI units at this screen's height) goes to the active scroll views.
    public static void Drag(Vector2 delta) {
        foreach (UIScrollView view in UnityEngine.Object.FindObjectsOfType(typeof(UIScrollView))) view.Drag(delta);
    }
}
