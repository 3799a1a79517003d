// Stand-in for NGUI's UISprite (NGUI 3.x): keeps the sprite name and fill amount; no atlas is drawn.

public class UISprite : UIWidget {
    public string spriteName;
    public float fillAmount = 1f;
}
