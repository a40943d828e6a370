// Stand-in for the NGUI kit: layout (UIPanel, UIScrollView, UIDragScrollView, UIGrid, UIAnchor, UIViewport,
// NGUIMath). Panels hold their clipping values; grids really lay out their children in cells.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : UIRect
{
    [SerializeField] protected float mAlpha = 1f;
    public int depth;
    /// <summary>Offset of the clip region (a scroll view moves this opposite to its content).</summary>
    public Vector2 clipOffset;
    /// <summary>Clip region: x, y = centre, z, w = size.</summary>
    public Vector4 baseClipRegion;

    public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

    /// <summary>Older name: the clip region with the offset applied; setting it sets baseClipRegion.</summary>
    public Vector4 clipRange
    {
        get { return new Vector4(baseClipRegion.x + clipOffset.x, baseClipRegion.y + clipOffset.y, baseClipRegion.z, baseClipRegion.w); }
        set { baseClipRegion = value; }
    }
}

public class UIScrollView : MonoBehaviour
{
    /// <summary>Scrolls back to the start: the content offset kept in the panel's clipOffset is undone.</summary>
    public void ResetPosition()
    {
        UIPanel p = GetComponent<UIPanel>();
        if (p == null) return;
        transform.localPosition += new Vector3(p.clipOffset.x, p.clipOffset.y, 0f);
        p.clipOffset = Vector2.zero;
    }
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }
    public enum Sorting { None, Alphabetic, Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.None;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = true;

    /// <summary>Lays the children out at the next Update.</summary>
    public bool repositionNow { set { if (value) enabled = true; } }

    void Start() { Reposition(); enabled = false; }
    void Update() { Reposition(); enabled = false; }

    public List<Transform> GetChildList()
    {
        List<Transform> l = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf) l.Add(t);
        }
        if (sorting == Sorting.Alphabetic) l.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        else if (sorting == Sorting.Horizontal) l.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
        else if (sorting == Sorting.Vertical) l.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
        return l;
    }

    /// <summary>Places the (active) children in rows (Horizontal) or columns of maxPerLine cells, from the top-left.</summary>
    public void Reposition()
    {
        int x = 0, y = 0;
        foreach (Transform t in GetChildList())
        {
            float z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, z)
                : new Vector3(cellWidth * y, -cellHeight * x, z);
            if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
        }
    }

    /// <summary>Moves the grid so its widgets lie inside the clip region of the panel above it.</summary>
    public void ConstrainWithinPanel()
    {
        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
        if (panel == null || panel.baseClipRegion.z <= 0f || panel.baseClipRegion.w <= 0f) return;
        if (GetComponentsInChildren<UIWidget>().Length == 0) return;
        Bounds b = NGUIMath.CalculateAbsoluteWidgetBounds(transform);
        Vector3 min = panel.transform.InverseTransformPoint(b.min), max = panel.transform.InverseTransformPoint(b.max);
        Vector4 clip = panel.clipRange;
        Vector2 off = Vector2.zero;
        off.x = NGUIMath.Constrain(min.x, max.x, clip.x - clip.z * 0.5f, clip.x + clip.z * 0.5f);
        off.y = NGUIMath.Constrain(min.y, max.y, clip.y - clip.w * 0.5f, clip.y + clip.w * 0.5f);
        transform.localPosition += new Vector3(off.x, off.y, 0f);
    }
}

public class UIAnchor : MonoBehaviour
{
    public Camera uiCamera;
}

public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
}

public static class NGUIMath
{
    /// <summary>World-space bounds of all widgets under (and on) the transform; zero-size at its position if none.</summary>
    public static Bounds CalculateAbsoluteWidgetBounds(Transform trans)
    {
        UIWidget[] widgets = trans.GetComponentsInChildren<UIWidget>();
        if (widgets.Length == 0) return new Bounds(trans.position, Vector3.zero);
        bool first = true;
        Bounds b = new Bounds();
        foreach (UIWidget w in widgets)
        {
            Vector2 po = w.pivotOffset;
            float x0 = -po.x * w.width, y0 = -po.y * w.height;
            Vector3[] corners =
            {
                new Vector3(x0, y0, 0f), new Vector3(x0 + w.width, y0, 0f),
                new Vector3(x0, y0 + w.height, 0f), new Vector3(x0 + w.width, y0 + w.height, 0f)
            };
            foreach (Vector3 c in corners)
            {
                Vector3 p = w.transform.TransformPoint(c);
                if (first) { b = new Bounds(p, Vector3.zero); first = false; }
                else b.Encapsulate(p);
            }
        }
        return b;
    }

    // Offset that moves the span [min, max] inside [areaMin, areaMax] (a span larger than the area keeps its start edge in).
    internal static float Constrain(float min, float max, float areaMin, float areaMax)
    {
        float diff = (max - min) - (areaMax - areaMin);
        if (diff > 0f) { areaMin -= diff; areaMax += diff; }
        float off = 0f;
        if (min < areaMin) off += areaMin - min;
        if (max > areaMax) off -= max - areaMax;
        return off;
    }
}
