// Stand-in for NGUI's TweenWidth (NGUI 3.x): tweens a widget's width in whole units.
using UnityEngine;

public class TweenWidth : UITweener {
    public int from = 100;
    public int to = 100;

    protected override void OnUpdate(float factor) {
        GetComponent<UIWidget>().width = Mathf.RoundToInt(from * (1f - factor) + to * factor);
    }

    public static TweenWidth Begin(UIWidget widget, float duration, int width) {
        TweenWidth comp = UITweener.Begin<TweenWidth>(widget.gameObject, duration);
        comp.from = widget.width;
        comp.to = width;
        if (duration <= 0f) {
            comp.Sample(1f);
            comp.enabled = false;
        }
        return comp;
    }
}
