// Stand-in for NGUI's UICamera (NGUI 3.x): the UI camera, and the host's taps sent to objects as NGUI sends touches.
using UnityEngine;

public class UICamera : MonoBehaviour {
    public static Camera currentCamera;
    public static GameObject hoveredObject; // the object being touched, while its messages go out

    void Awake() {
        currentCamera = GetComponent<Camera>();
    }

    // The host's tap on the active object of that name: OnPress(true), OnPress(false) and OnClick go to
    // its scripts (UIButton runs its onClick there). False when no such object is active, or when its
    // collider is disabled (NGUI's ray would miss it).
    public static bool Tap(string objectName) {
        GameObject go = FindTarget(objectName);
        if (go == null) return false;
        Collider c = go.GetComponent<Collider>();
        if (c != null && !c.enabled) return false;
        hoveredObject = go;
        go.SendMessage("OnPress", true);
        go.SendMessage("OnPress", false);
        go.SendMessage("OnClick");
        hoveredObject = null;
        return true;
    }

    // Of the active objects with that name, one with an enabled collider first, then one with a UIButton.
    static GameObject FindTarget(string objectName) {
        GameObject withButton = null, any = null;
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType(typeof(Transform))) {
            GameObject go = t.gameObject;
            if (go.name != objectName || !go.activeInHierarchy) continue;
            Collider c = go.GetComponent<Collider>();
            if (c != null && c.enabled) return go;
            if (withButton == null && go.GetComponent<UIButton>() != null) withButton = go;
            if (any == null) any = go;
        }
        return withButton != null ? withButton : any;
    }
}
