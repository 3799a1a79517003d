// Stand-in for NGUI's UIScrollView (NGUI 3.x): the bounds of its content.
using UnityEngine;

public class UIScrollView : MonoBehaviour {
    public Bounds bounds {
        get { return NGUIMath.CalculateRelativeWidgetBounds(transform); }
    }
}
