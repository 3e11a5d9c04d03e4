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
