using UnityEngine;

/// <summary>
/// Tab row of a screen (Ground, YST, YZ, DJT, SBF, SearchHero). The selected tab shows its
/// "Checkmark" sprite, the others hide it, as UIClickEvent.GetCheck reads it.
/// </summary>
public class TabManager_h : MonoBehaviour
{
    [SerializeField]
    private TabItem_h[] tabs;

    int current = -1;

    /// <summary>
    /// A screen opened without a jump that chose a tab shows its first tab's page; the opener has
    /// sent its request.
    /// </summary>
    void Start()
    {
        if (current == -1)
        {
            set_first(0);
            tabs[0].LoadPage();
        }
    }

    /// <summary>
    /// The last child of screen whose name is one of its tab pages; null when no page is shown.
    /// </summary>
    public static Transform FindPage(Transform screen, string[] pages)
    {
        Transform found = null;
        for (int i = 0; i < screen.childCount; i++)
        {
            Transform t = screen.GetChild(i);
            if (System.Array.IndexOf(pages, t.name) >= 0)
                found = t;
        }
        return found;
    }

    /// <summary>
    /// Marks tab n as the open one; the caller opens its page.
    /// </summary>
    public void set_first(int n)
    {
        current = n;
        for (int i = 0; i < tabs.Length; i++)
        {
            Transform checkmark = tabs[i].transform.FindChild("Checkmark");
            if (checkmark != null)
            {
                checkmark.GetComponent<UISprite>().alpha = i == n ? 1f : 0f;
            }
        }
    }

    /// <summary>
    /// Selects the tab; false when it is the open one already.
    /// </summary>
    public bool Select(TabItem_h tab)
    {
        int n = System.Array.IndexOf(tabs, tab);
        if (n == current)
        {
            return false;
        }
        set_first(n);
        return true;
    }
}
