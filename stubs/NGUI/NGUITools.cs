// Stand-in for NGUI's NGUITools (NGUI 3.x): the helpers the game calls.
using UnityEngine;

public static class NGUITools {
    public static Vector3 Round(Vector3 v) {
        return new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z));
    }

    public static void SetActive(GameObject go, bool state) {
        go.SetActive(state);
    }
}
