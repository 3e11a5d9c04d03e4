using UnityEngine;

/// <summary>
/// Sits on the UI root with its UIManager; Awake publishes both for the rest of the code.
/// </summary>
public class UISystemManager : MonoBehaviour
{
    public static UISystemManager Instance;
    public static UIManager uiManager;

    void Awake()
    {
        Instance = this;
        uiManager = GetComponent<UIManager>();
    }

    /// <summary>
    /// Item n of a list panel: the first item is the pattern, a missing one is cloned from it.
    /// </summary>
    public static Transform ListItem(Transform panel, int n)
    {
        if (n < panel.childCount)
            return panel.GetChild(n);
        Transform copy = panel.GetChild(0);
        Transform item = (Instantiate(copy.gameObject) as GameObject).transform;
        item.parent = panel;
        item.localScale = copy.localScale;
        item.name = copy.name;
        return item;
    }

    /// <summary>
    /// Ends a list filled with ListItem: the items past count, left from a longer list, go; the
    /// pattern item stays, even for an empty list.
    /// </summary>
    public static void EndList(Transform panel, int count)
    {
        for (int j = panel.childCount - 1; j >= Mathf.Max(count, 1); j--)
            Destroy(panel.GetChild(j).gameObject);
    }
}
