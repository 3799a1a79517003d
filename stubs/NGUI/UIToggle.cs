// Stand-in for NGUI's UIToggle (NGUI 3.x): a checkbox that keeps the value the game sets.
using UnityEngine;

public class UIToggle : MonoBehaviour {
    public bool value { get; set; }
}
