// Stand-in for NGUI's UISprite (NGUI 3.x): keeps the sprite name and fill amount; no atlas is drawn.
using UnityEngine;

public class UISprite : UIWidget {
    public string spriteName;

    float mFillAmount = 1f;

    public float fillAmount {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }
}
