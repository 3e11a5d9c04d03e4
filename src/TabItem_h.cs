using UnityEngine;

/// <summary>
/// One tab of a TabManager_h. A click selects it and opens its page: the screen's current page is
/// removed (the screen manager's DeleteObject), uiName is loaded under the screen and request is
/// sent, as the other tab handlers do.
/// </summary>
public class TabItem_h : MonoBehaviour
{
    [SerializeField]
    private TabManager_h manager;
    /// <summary>
    /// Page prefab under UI/(screen name)/; empty for a tab without a page of its own.
    /// </summary>
    [SerializeField]
    private string uiName = string.Empty;
    /// <summary>
    /// Server request that fills the page; empty for none.
    /// </summary>
    [SerializeField]
    private string request = string.Empty;

    public void OnClick()
    {
        if (!manager.Select(this))
        {
            return;
        }
        LoadPage();
        if (request != string.Empty)
        {
            _System.netWorld.SendQuestionScenceInfo(request);
        }
    }

    /// <summary>
    /// Puts this tab's page in place of the screen's current one. A page the screen holds already
    /// (the default page its prefab comes with) is kept: GetLoadUI would not load it again.
    /// </summary>
    public void LoadPage()
    {
        Transform screen = manager.transform;
        if (uiName == string.Empty || screen.FindChild(uiName) != null)
        {
            return;
        }
        screen.SendMessage("DeleteObject", SendMessageOptions.DontRequireReceiver);
        UISystemManager.uiManager.GetLoadUI(screen.name, screen, uiName, false);
    }
}
