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
}
