// Stand-in for NGUI's UIAnchor (NGUI 3.x): only its Side enum is used.
using UnityEngine;

public class UIAnchor : MonoBehaviour {
    public enum Side { Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }
}
