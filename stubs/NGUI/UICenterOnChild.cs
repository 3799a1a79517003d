// Stand-in for NGUI's UICenterOnChild (NGUI 3.x): when a drag of the scroll view it sits in ends,
// springs the view so that the child nearest the panel's centre comes to the centre.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour {
    public float springStrength = 8f;

    void OnEnable() {
        transform.parent.GetComponent<UIScrollView>().onDragFinished = Recenter;
    }

    // Every child counts, as those the drag has brought into view would.
    public void Recenter() {
        Transform view = transform.parent;
        UIPanel panel = view.GetComponent<UIPanel>();
        Vector3 center = new Vector3(panel.baseClipRegion.x + panel.clipOffset.x, panel.baseClipRegion.y + panel.clipOffset.y, 0f);
        Vector3 offset = Vector3.zero;
        float nearest = float.MaxValue;
        foreach (Transform child in transform) {
            Vector3 d = view.InverseTransformPoint(child.position) - center;
            d.z = 0f;
            if (d.sqrMagnitude < nearest) {
                nearest = d.sqrMagnitude;
                offset = d;
            }
        }
        SpringPanel.Begin(view.gameObject, view.localPosition - offset, springStrength);
    }
}
