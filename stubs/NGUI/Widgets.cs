// Stand-in for NGUI 2.x (global namespace): widgets UIWidget, UILabel, UISprite, UISlicedSprite, UIFilledSprite, UITexture, and UIAtlas. Called members only; nothing is drawn.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>Base of every drawn NGUI element: colour, depth and pivot. Nothing is drawn here.</summary>
public abstract class UIWidget : MonoBehaviour
{
    public enum Pivot { TopLeft, TopRight, Center, Right }

    public Color color = Color.white;
    public Pivot pivot = Pivot.Center;
    public int depth;

    public float alpha
    {
        get { return color.a; }
        set { Color c = color; c.a = value; color = c; }
    }

    /// <summary>Would size the widget to its art in pixels; art is blank here, so the size stays.</summary>
    public virtual void MakePixelPerfect() { }
}

/// <summary>
/// Text label. Without a font, a glyph is 1 font unit wide (CJK and other wide characters) or 0.5 (ASCII),
/// a line is 1 unit high, and NGUI colour codes ([rrggbb], [-]) take no room. The label's localScale.x is
/// its font size in pixels, so text wraps at lineWidth / localScale.x units (lineWidth 0: no wrapping).
/// </summary>
public class UILabel : UIWidget
{
    [SerializeField] string mText = "";
    public int lineWidth;
    /// <summary>Set on labels whose text the language switch (ChangeLaug) must leave alone.</summary>
    public bool mutliLanguage;

    bool mOneLine;
    bool mBaseScaleSet;
    Vector3 mBaseScale;

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; FitOneLine(); }
    }

    /// <summary>
    /// Keeps the text on one line: no wrapping, and when lineWidth is set and the line is wider, the label
    /// is scaled down (from its scale when this was turned on) until the line fits lineWidth.
    /// </summary>
    public bool AutoSize_oneLine
    {
        get { return mOneLine; }
        set { mOneLine = value; FitOneLine(); }
    }

    /// <summary>The text as printed: wrapped at lineWidth, colour codes kept.</summary>
    public string processedText
    {
        get
        {
            float scale = Mathf.Abs(transform.localScale.x);
            if (mOneLine || lineWidth <= 0 || scale <= 0f) return mText;
            return Wrap(mText, lineWidth / scale);
        }
    }

    /// <summary>Printed size in font units: x = widest line, y = number of lines; (1,1) when empty.</summary>
    public Vector2 relativeSize
    {
        get
        {
            string s = processedText;
            if (string.IsNullOrEmpty(s)) return Vector2.one;
            float max = 0f, w = 0f; int lines = 1;
            for (int i = 0; i < s.Length; i++)
            {
                int skip = CodeLength(s, i);
                if (skip > 0) { i += skip - 1; continue; }
                if (s[i] == '\n') { lines++; w = 0f; continue; }
                w += GlyphWidth(s[i]);
                if (w > max) max = w;
            }
            return new Vector2(max, lines);
        }
    }

    void FitOneLine()
    {
        if (!mOneLine) return;
        if (!mBaseScaleSet) { mBaseScale = transform.localScale; mBaseScaleSet = true; }
        float width = relativeSize.x * Mathf.Abs(mBaseScale.x);
        float k = (lineWidth > 0 && width > lineWidth) ? lineWidth / width : 1f;
        transform.localScale = new Vector3(mBaseScale.x * k, mBaseScale.y * k, mBaseScale.z);
    }

    static float GlyphWidth(char c) { return c < 0x2E80 ? 0.5f : 1f; }

    /// <summary>Length of an NGUI colour code ([rrggbb] or [-]) starting at i, else 0.</summary>
    static int CodeLength(string s, int i)
    {
        if (s[i] != '[') return 0;
        if (i + 2 < s.Length && s[i + 1] == '-' && s[i + 2] == ']') return 3;
        if (i + 7 < s.Length && s[i + 7] == ']')
        {
            for (int k = 1; k < 7; k++) if (!System.Uri.IsHexDigit(s[i + k])) return 0;
            return 8;
        }
        return 0;
    }

    /// <summary>Breaks lines wider than limit units, at the last space of the line when there is one.</summary>
    static string Wrap(string s, float limit)
    {
        StringBuilder sb = new StringBuilder();
        float w = 0f, wAfterSpace = 0f; int space = -1;
        for (int i = 0; i < s.Length; i++)
        {
            char c = s[i];
            int skip = CodeLength(s, i);
            if (skip > 0) { sb.Append(s, i, skip); i += skip - 1; continue; }
            if (c == '\n') { sb.Append(c); w = 0f; space = -1; continue; }
            float cw = GlyphWidth(c);
            if (w > 0f && w + cw > limit)
            {
                if (c == ' ') { sb.Append('\n'); w = 0f; space = -1; continue; }
                if (space >= 0) { sb[space] = '\n'; w -= wAfterSpace; space = -1; }
                else { sb.Append('\n'); w = 0f; }
            }
            if (c == ' ') { space = sb.Length; wAfterSpace = w + cw; }
            sb.Append(c);
            w += cw;
        }
        return sb.ToString();
    }
}

/// <summary>A sprite of an atlas, named by spriteName.</summary>
public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName = "";

    /// <summary>The atlas entry named spriteName (null if the atlas has none); setting it sets spriteName.</summary>
    public UIAtlas.Sprite sprite
    {
        get { return atlas != null ? atlas.GetSprite(spriteName) : null; }
        set { spriteName = value != null ? value.name : ""; }
    }
}

public class UISlicedSprite : UISprite { }

public class UIFilledSprite : UISprite
{
    [SerializeField] float mFillAmount = 1f;

    /// <summary>Shown part of the sprite, 0..1.</summary>
    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }
}

/// <summary>A widget showing a whole texture through its material.</summary>
public class UITexture : UIWidget
{
    public Material material;
}

/// <summary>An atlas: the list of its sprites by name.</summary>
public class UIAtlas : MonoBehaviour
{
    [System.Serializable]
    public class Sprite
    {
        public string name = "";
    }

    public List<Sprite> spriteList = new List<Sprite>();

    public Sprite GetSprite(string name)
    {
        if (string.IsNullOrEmpty(name)) return null;
        foreach (Sprite s in spriteList) if (s != null && s.name == name) return s;
        return null;
    }
}
