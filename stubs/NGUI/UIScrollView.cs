// Stand-in for NGUI's UIScrollView (NGUI 3.x): the bounds of its content, and a finger's drag moving
// the panel along the view's movement; onDragFinished runs as the finger lifts.
using UnityEngine;

public class UIScrollView : MonoBehaviour {
    public enum Movement { Horizontal, Vertical }
    public delegate void OnDragNotification();

    public Movement movement = Movement.Horizontal;
    public OnDragNotification onDragFinished;

    public Bounds bounds {
        get { return NGUIMath.CalculateRelativeWidgetBounds(transform); }
    }

    // One whole drag of delta UI units, as NGUI's MoveRelative: the panel moves, its clip offset back.
    public void Drag(Vector2 delta) {
        if (movement == Movement.Horizontal) delta.y = 0; else delta.x = 0;
        transform.localPosition += (Vector3)delta;
        GetComponent<UIPanel>().clipOffset -= delta;
        if (onDragFinished != null) onDragFinished();
    }
}
