// Stand-in for NGUI's UILabel (NGUI 3.x): keeps its text and sizes itself by its overflow setting.
using UnityEngine;

public class UILabel : UIWidget {
    public enum Overflow { ShrinkContent, ResizeFreely }

    public Overflow overflowMethod = Overflow.ShrinkContent;
    public NGUIText.Alignment alignment = NGUIText.Alignment.Left;

    string mText = "";
    int mFontSize = 16;

    public string text {
        get { return mText; }
        set { mText = value ?? ""; MarkAsChanged(); }
    }

    public int fontSize {
        set { mFontSize = value; MarkAsChanged(); }
    }

    // There are no fonts: every glyph is half the font size wide and a line is one font size high.
    public override void MarkAsChanged() {
        if (overflowMethod != Overflow.ResizeFreely) return;
        float glyph = mFontSize * 0.5f;
        string[] paragraphs = mText.Split('\n');
        int longest = 0;
        foreach (string p in paragraphs) longest = Mathf.Max(longest, p.Length);
        mWidth = Mathf.CeilToInt(longest * glyph);
        mHeight = paragraphs.Length * mFontSize;
    }
}
