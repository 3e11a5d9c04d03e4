using UnityEngine;

/// <summary>
/// Tabs whose pages are all in the screen (the mail screen): choosing a tab shows its page, hides
/// the others, marks the tab's "Checkmark" and sends the tab's message (e.g. OnClickTabOutbox) to
/// this object.
/// </summary>
public class TabManager : MonoBehaviour
{
    [SerializeField]
    private Transform[] tabs;
    [SerializeField]
    private GameObject[] pages;
    /// <summary>
    /// Message sent to this object when the tab is chosen; empty for none.
    /// </summary>
    [SerializeField]
    private string[] messages;

    public void ClickItem(int n)
    {
        for (int i = 0; i < tabs.Length; i++)
        {
            Transform checkmark = tabs[i].FindChild("Checkmark");
            if (checkmark != null)
            {
                checkmark.GetComponent<UISprite>().alpha = i == n ? 1f : 0f;
            }
            pages[i].SetActiveRecursively(i == n);
        }
        if (messages[n] != string.Empty)
        {
            SendMessage(messages[n], SendMessageOptions.DontRequireReceiver);
        }
    }
}
