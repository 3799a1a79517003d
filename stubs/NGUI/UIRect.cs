// Stand-in for NGUI's UIRect (NGUI 3.x): the base of widgets and panels. No anchors are set up here.
using UnityEngine;

public abstract class UIRect : MonoBehaviour {
    public enum AnchorUpdate { OnEnable, OnUpdate }

    public AnchorUpdate updateAnchors = AnchorUpdate.OnUpdate;

    public abstract float alpha { get; set; }

    public Transform cachedTransform { get { return transform; } }

    // Anchors are only set in NGUI's editor, and nothing sets them here, so no rect is anchored.
    public bool isAnchored { get { return false; } }
}
