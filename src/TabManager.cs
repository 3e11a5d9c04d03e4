using UnityEngine;

/// <summary>
/// Tabs of a screen (the mail screen) whose pages are made anew each time their tab is chosen, so a
/// page never holds an earlier visit's rows or selection: choosing a tab removes the page shown,
/// loads the tab's page (UI/(screen name)/(page)) under this object, marks the tab's "Checkmark" and
/// sends the tab's message (e.g. OnClickTabOutbox) to this object. The screen opens on the first tab.
/// </summary>
public class TabManager : MonoBehaviour
{
    [SerializeField]
    private Transform[] tabs;
    [SerializeField]
    private string[] pages;
    /// <summary>
    /// Message sent to this object when the tab is chosen; empty for none.
    /// </summary>
    [SerializeField]
    private string[] messages;

    int current = -1;
    Transform page;

    void Start()
    {
        ClickItem(0);
    }

    /// <summary>
    /// A tab's click: its SendMessageToGameObject sends the tab's name here.
    /// </summary>
    public void ClickTab(string name)
    {
        ClickItem(System.Array.FindIndex(tabs, t => t.name == name));
    }

    /// <summary>
    /// Does nothing for the tab already chosen.
    /// </summary>
    public void ClickItem(int n)
    {
        if (n == current)
        {
            return;
        }
        current = n;
        for (int i = 0; i < tabs.Length; i++)
        {
            Transform checkmark = tabs[i].FindChild("Checkmark");
            if (checkmark != null)
            {
                checkmark.GetComponent<UISprite>().alpha = i == n ? 1f : 0f;
            }
        }
        if (page != null)
        {
            Destroy(page.gameObject);
        }
        page = UISystemManager.uiManager.GetLoadUI(name, transform, pages[n]);
        if (messages[n] != string.Empty)
        {
            SendMessage(messages[n], SendMessageOptions.DontRequireReceiver);
        }
    }
}
