// Stand-in for NGUI's SpringPanel (NGUI 3.x): springs a panel to a position, moving its clip offset back.
using UnityEngine;

public class SpringPanel : MonoBehaviour {
    public Vector3 target = Vector3.zero;
    public float strength = 10f;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength) {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }

    void Update() {
        // NGUI's spring: a lerp of 0.001 * strength for every millisecond of real time.
        int ms = Mathf.RoundToInt(Time.unscaledDeltaTime * 1000f);
        float k = 1f - Mathf.Pow(1f - Mathf.Clamp01(0.001f * strength), ms);
        Transform t = transform;
        Vector3 before = t.localPosition;
        Vector3 after = before + (target - before) * k;
        if ((after - target).sqrMagnitude < 0.01f) {
            after = target;
            enabled = false;
        }
        t.localPosition = after;
        GetComponent<UIPanel>().clipOffset -= new Vector2(after.x - before.x, after.y - before.y);
    }
}
