// Stand-in for the NGUI kit: widgets (UIRect, UIWidget, UILabel, UISprite, UITexture, UIAtlas, UIInput,
// UIToggle, UIProgressBar, UISlider). Nothing is drawn; widgets hold their values and labels measure their
// text with a simple font model (CJK glyph = fontSize wide, others half), so width/height follow the text.
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    /// <summary>Object the rectangle is anchored to (all four sides), set by SetAnchor.</summary>
    public Transform anchorTarget;

    public abstract float alpha { get; set; }

    /// <summary>
    /// Only the target is recorded here, and nothing ever moves or resizes the widget to follow it.
    /// In NGUI, SetAnchor sets all four side anchors to the object and updates the rectangle.
    /// </summary>
    public void SetAnchor(GameObject go) { anchorTarget = go != null ? go.transform : null; }
}

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
    public enum AspectRatioSource { Free }

    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    public int depth;
    public Pivot pivot = Pivot.Center;
    public AspectRatioSource keepAspectRatio = AspectRatioSource.Free;
    public bool autoResizeBoxCollider;

    public Color color { get { return mColor; } set { mColor = value; } }
    public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
    public int width { get { return mWidth; } set { mWidth = Mathf.Max(2, value); ResizeCollider(); } }
    public int height { get { return mHeight; } set { mHeight = Mathf.Max(2, value); ResizeCollider(); } }

    /// <summary>Pivot as fractions of the size: (0,0) bottom-left, (1,1) top-right.</summary>
    public Vector2 pivotOffset
    {
        get
        {
            int p = (int)pivot;
            return new Vector2((p % 3) * 0.5f, 1f - (p / 3) * 0.5f);
        }
    }

    public virtual void MakePixelPerfect()
    {
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), pos.z);
    }

    protected void ResizeCollider()
    {
        if (!autoResizeBoxCollider || gameObject == null) return;
        BoxCollider box = GetComponent<BoxCollider>();
        if (box == null) return;
        Vector2 po = pivotOffset;
        box.size = new Vector3(mWidth, mHeight, box.size.z);
        box.center = new Vector3((0.5f - po.x) * mWidth, (0.5f - po.y) * mHeight, box.center.z);
    }
}

public class UILabel : UIWidget
{
    public enum Effect { None, Shadow }
    public enum Overflow { ResizeFreely, ResizeHeight }

    static readonly Regex Tag = new Regex(@"\G\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|/?[bisuc]|/?sub|/?sup|url=[^\]]*|/url)\]");
    static readonly Regex Url = new Regex(@"\[url=([^\]]*)\]");

    [SerializeField] protected string mText = "";
    [SerializeField] protected int mFontSize = 16;
    public Overflow overflowMethod = Overflow.ResizeFreely;
    public Effect effectStyle = Effect.None;
    public Color effectColor = Color.black;
    public Vector2 effectDistance = Vector2.one;

    public string text { get { return mText; } set { mText = value ?? ""; ProcessText(); } }
    public int fontSize { get { return mFontSize; } set { mFontSize = Mathf.Max(1, value); ProcessText(); } }

    float CharWidth(char c) { return c >= 0x2E80 ? mFontSize : mFontSize * 0.5f; }

    // Resizes the label to its text (ResizeFreely: both sides, ResizeHeight: height with wrapping at the width).
    void ProcessText()
    {
        if (overflowMethod == Overflow.ResizeFreely)
        {
            float w = 0f, line = 0f;
            int lines = 1;
            for (int i = 0; i < mText.Length; i++)
            {
                Match m = mText[i] == '[' ? Tag.Match(mText, i) : null;
                if (m != null && m.Success) { i += m.Length - 1; continue; }
                if (mText[i] == '\n') { lines++; line = 0f; continue; }
                line += CharWidth(mText[i]);
                if (line > w) w = line;
            }
            mWidth = Mathf.Max(2, Mathf.CeilToInt(w));
            mHeight = Mathf.Max(2, lines * mFontSize);
            ResizeCollider();
        }
        else if (overflowMethod == Overflow.ResizeHeight)
        {
            int lines;
            WrapText(mText, int.MaxValue, out lines);
            height = lines * mFontSize;
        }
    }

    // Breaks the text into lines no wider than the label; stops after maxLines. Colour/style tags take no room.
    string WrapText(string s, int maxLines, out int lines)
    {
        StringBuilder sb = new StringBuilder();
        float x = 0f;
        lines = 1;
        for (int i = 0; i < s.Length; i++)
        {
            char c = s[i];
            Match m = c == '[' ? Tag.Match(s, i) : null;
            if (m != null && m.Success) { sb.Append(m.Value); i += m.Length - 1; continue; }
            float w = c == '\n' ? 0f : CharWidth(c);
            if (c == '\n' || (x > 0f && x + w > mWidth))
            {
                if (lines == maxLines) { lines = -lines; return sb.ToString(); }
                lines++;
                sb.Append('\n');
                x = 0f;
                if (c == '\n') continue;
            }
            sb.Append(c);
            x += w;
        }
        return sb.ToString();
    }

    /// <summary>Fits the text into the label's width and the given height; false (with the part that fits) if it does not all fit.</summary>
    public bool Wrap(string text, out string final, int height)
    {
        int lines;
        final = WrapText(text ?? "", Mathf.Max(1, height / mFontSize), out lines);
        return lines > 0;
    }

    /// <summary>No glyph layout here: the link of the first [url=...] in the text, else null.</summary>
    public string GetUrlAtPosition(Vector3 worldPos)
    {
        Match m = Url.Match(mText);
        return m.Success ? m.Groups[1].Value : null;
    }
}

public class UIBasicSprite : UIWidget
{
    public enum Type { Simple, Filled }

    [SerializeField] protected Type mType = Type.Simple;
    [SerializeField] protected float mFillAmount = 1f;

    public Type type { get { return mType; } set { mType = value; } }
    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UISprite : UIBasicSprite
{
    public UIAtlas atlas;
    public string spriteName;

    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        UISpriteData sp = atlas != null ? atlas.GetSprite(spriteName) : null;
        if (sp == null || (mType != Type.Simple && mType != Type.Filled)) return;
        width = sp.width;
        height = sp.height;
    }
}

public class UITexture : UIBasicSprite
{
    public Texture mainTexture;

    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        if (mainTexture == null) return;
        width = mainTexture.width;
        height = mainTexture.height;
    }
}

public class UISpriteData
{
    public string name = "Sprite";
    public int width, height;
}

public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();
    public Texture texture;

    public UISpriteData GetSprite(string name)
    {
        if (string.IsNullOrEmpty(name)) return null;
        return spriteList.Find(s => s.name == name);
    }
}

public class UIInput : MonoBehaviour
{
    public UILabel label;
    public int characterLimit;
    [SerializeField] protected string mValue = "";

    public string value
    {
        get { return mValue; }
        // characterLimit is never applied, so a longer value is stored and shown whole. NGUI's
        // input cuts the value to the limit when it is positive.
        set { mValue = value ?? ""; if (label != null) label.text = mValue; }
    }
}

public class UIToggle : MonoBehaviour
{
    public static readonly List<UIToggle> list = new List<UIToggle>();
    public int group;
    public bool optionCanBeNone;
    [SerializeField] protected bool mIsActive;

    /// <summary>In a group, turning on one turns the others off; a grouped toggle cannot be turned off unless optionCanBeNone.</summary>
    public bool value
    {
        get { return mIsActive; }
        set
        {
            // Changing the value notifies nobody in this stub. NGUI's toggle runs its onChange
            // delegates when its state changes.
            if (mIsActive == value || (!value && group != 0 && !optionCanBeNone)) return;
            if (value && group != 0)
                foreach (UIToggle t in list.ToArray())
                    if (t != null && t != this && t.group == group) t.mIsActive = false;
            mIsActive = value;
        }
    }

    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }
    public void OnClick() { if (enabled) value = !value; }
}

public class UIProgressBar : MonoBehaviour
{
    [SerializeField] protected float mValue = 1f;
    /// <summary>
    /// The value is only clamped here and no listener is called. NGUI's progress bar and slider run
    /// their onChange delegates when the value changes.
    /// </summary>
    public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UISlider : UIProgressBar { }
