// Stand-in for NGUI 2.x (global namespace): UIPanel, UIGrid, UIDraggablePanel, UIDragPanelContents, UIScrollBar. Called members only.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A panel; its clip rectangle is clipRange (centre x, y and size z, w).</summary>
public class UIPanel : MonoBehaviour
{
    public Vector4 clipRange;

    /// <summary>Moves the clip centre to c, keeping the clip size.</summary>
    public void SetCen(Vector2 c)
    {
        clipRange = new Vector4(c.x, c.y, clipRange.z, clipRange.w);
    }
}

/// <summary>Lays its active children out in cells, maxPerLine to a line (0: one line).</summary>
public class UIGrid : MonoBehaviour
{
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool repositionNow;
    public bool sorted;
    public bool hideInactive = true;

    bool mStarted;

    void Start()
    {
        mStarted = true;
        Reposition();
    }

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    /// <summary>Places the children (by name if sorted, else in child order); before Start it waits for Start.</summary>
    public void Reposition()
    {
        if (!mStarted) { repositionNow = true; return; }
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        }
        if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        int x = 0, y = 0;
        foreach (Transform t in list)
        {
            float z = t.localPosition.z;
            t.localPosition = new Vector3(cellWidth * x, cellHeight * -y, z);
            if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
        }
    }
}

/// <summary>Scroll bar value, 0..1.</summary>
public class UIScrollBar : MonoBehaviour
{
    [SerializeField] float mScroll;

    public float scrollValue
    {
        get { return mScroll; }
        set { mScroll = Mathf.Clamp01(value); }
    }
}

/// <summary>A panel dragged by its contents; here only its scroll bar link.</summary>
public class UIDraggablePanel : MonoBehaviour
{
    public UIScrollBar verticalScrollBar;
}

/// <summary>Marks a widget whose drags scroll the panel it is in.</summary>
public class UIDragPanelContents : MonoBehaviour { }
