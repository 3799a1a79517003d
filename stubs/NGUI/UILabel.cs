// Stand-in for NGUI's UILabel (NGUI 3.x): keeps its text and sizes itself by its overflow setting.
using UnityEngine;

public class UILabel : UIWidget {
    public enum Overflow { ShrinkContent, ResizeFreely, ResizeHeight }

    public Overflow overflowMethod = Overflow.ShrinkContent;
    public NGUIText.Alignment alignment = NGUIText.Alignment.Left;

    string mText = "";
    int mFontSize = 16;

    public string text {
        get { return mText; }
        set { mText = value ?? ""; MarkAsChanged(); }
    }

    public int fontSize {
        get { return mFontSize; }
        set { mFontSize = value; MarkAsChanged(); }
    }

    // There are no fonts: every glyph is half the font size wide and a line is one font size high.
    public override void MarkAsChanged() {
        if (overflowMethod != Overflow.ResizeFreely && overflowMethod != Overflow.ResizeHeight) return;
        float glyph = mFontSize * 0.5f;
        string[] paragraphs = mText.Split('\n');
        if (overflowMethod == Overflow.ResizeFreely) {
            int longest = 0;
            foreach (string p in paragraphs) longest = Mathf.Max(longest, p.Length);
            mWidth = Mathf.CeilToInt(longest * glyph);
            mHeight = paragraphs.Length * mFontSize;
            return;
        }
        // ResizeHeight: wrap words at the width, then fit the height to the lines.
        int perLine = Mathf.Max(1, (int)(mWidth / glyph));
        int lines = 0;
        foreach (string p in paragraphs) {
            lines++;
            int used = 0;
            foreach (string word in p.Split(' ')) {
                int need = used == 0 ? word.Length : used + 1 + word.Length;
                if (used > 0 && need > perLine) {
                    lines++;
                    need = word.Length;
                }
                while (need > perLine) {
                    lines++;
                    need -= perLine;
                }
                used = need;
            }
        }
        mHeight = lines * mFontSize;
    }
}
