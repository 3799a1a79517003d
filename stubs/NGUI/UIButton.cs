// Stand-in for NGUI's UIButton with UIButtonColor (NGUI 3.x): onClick run on a click while the button
// and its collider are enabled; the state colours are kept as the game sets them (nothing is drawn).
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour {
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public Color defaultColor = Color.white;
    public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
    public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
    public Color disabledColor = Color.grey;

    // As NGUI: a button is enabled when it and its collider are; setting it sets the collider.
    public bool isEnabled {
        get { return enabled && GetComponent<Collider>().enabled; }
        set { GetComponent<Collider>().enabled = value; }
    }

    void OnClick() {
        if (isEnabled) EventDelegate.Execute(onClick);
    }
}
