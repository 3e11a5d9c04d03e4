/*
 * Builds the server selection list from SdkInit.g_serverList, with one prefab item per server
 * named ITEM_PREP plus its index, and tracks a single selected index that drives the highlight.
 * Start preselects the last-login server or falls back to a default. ClickItem moves the highlight
 * by parsing the index out of an item name. ClickConfirm copies the chosen server's address into
 * NetWorld and starts the connection. Item names are the only link between grid children and
 * m_serverData, so renaming items or changing ITEM_PREP breaks selection.
 */
using UnityEngine;

public class ChooseServer : MonoBehaviour
{
	public Transform m_List;
	public UILabel version;
	public UILabel m_LastLogin;
	private SdkInit._ServerData[] m_serverData;
	public string ITEM_PREP = "item_";
	public enum ItemStatus
	{
		none,
		selected,
	}
	/// <summary>
	/// A value of -1 means nothing is selected, and ClickConfirm refuses to go on while it holds
	/// that value.
	/// </summary>
	private int m_selected = -1; //目前選取的 server
	/// <summary>
	/// Indexed by the server's condition, as is status_icon, so condition must be 0 to 3. Each
	/// entry is a color tag followed by a localized label. Condition 0 is the one ClickConfirm
	/// blocks.
	/// </summary>
	private string[] status_text = { "[6c6c6c]" + MutliLanguage.GetText("login_label_server_condition_1"), "[007f00]" + MutliLanguage.GetText("login_label_server_condition_2"), "[c4730a]" + MutliLanguage.GetText("login_label_server_condition_3"), "[ff0000]" + MutliLanguage.GetText("login_label_server_condition_4") };
	public string[] status_icon = { "circle_gray", "circle_green", "circle_orange", "circle_red" };
	// Use this for initialization
	void Start()
	{
		SdkInit.SendClientRecord(SdkInit.RecordStep.ChooseServerBegin);
		m_serverData = SdkInit.g_serverList;

		GameObject prefab = Resources.Load("UI/Login/" + "ChooseServerItem") as GameObject;
		for (int i = 0; i < m_serverData.Length; i++)
		{
			SdkInit._ServerData data = m_serverData[i];
			GameObject _item = Instantiate(prefab) as GameObject;
			_item.name = ITEM_PREP + i;
			Transform tranItem = _item.transform;
			tranItem.name = _item.name;
			// The item is parented before its local position and scale are copied, so the prefab's
			// local values apply relative to m_List.
			tranItem.parent = m_List;
			tranItem.localPosition = prefab.transform.localPosition;
			tranItem.localScale = prefab.transform.localScale;
			tranItem.FindChild("name").GetComponent<UILabel>().text = data.serverName; //server 名字
			tranItem.FindChild("icon_new").GetComponent<UISprite>().enabled = (data.isNew == 1) ? true : false;
			tranItem.FindChild("status").GetComponent<UILabel>().text = status_text[data.condition]; //伺服器狀態
			tranItem.FindChild("status_icon").GetComponent<UISprite>().spriteName = status_icon[data.condition]; //伺服器狀態檔
			// For example, with g_lastLogin 2, item_2 gets the yellow background and m_selected
			// becomes 2. With -1, no item matches and all items stay white.
			if (i != SdkInit.g_lastLogin)
			{
				ChangeStatus(tranItem, ItemStatus.none);
			}
			else
			{
				ChangeStatus(tranItem, ItemStatus.selected);
				m_selected = i;
			}
		}
		// Lets UIGrid lay out the children that were just added.
		m_List.GetComponent<UIGrid>().repositionNow = true;
		// Any g_lastLogin other than -1 is used directly as an index into m_serverData, so it must
		// be in range.
		string lastLoginName = (SdkInit.g_lastLogin == -1) ? MutliLanguage.GetText("login_label_last_login_none") : m_serverData[SdkInit.g_lastLogin].serverName;
		m_LastLogin.text = "[6c6c6c]" + MutliLanguage.GetText("login_label_last_login") + "：[000000]" + lastLoginName;

		// With no last login, the selsaren platform restores the saved item name, otherwise the first
		// server is picked.
		if (m_selected == -1 && m_serverData.Length > 0 )
		{
			if (SdkInit.g_loginType == SdkInit.LoginType.selsaren)
			{
				//找上次有登進過的伺服器(特別只有kom平台)
                if (PlayerPrefs.HasKey("SelsarenChoose_name"))
                {
                    ClickItem(PlayerPrefs.GetString("SelsarenChoose_name"));
                }
                else
                {
				    ClickItem(ITEM_PREP + 0);
                }
			}
			else
			{
				ClickItem(ITEM_PREP + 0);
			}
		}
        else if (SdkInit.g_loginType == SdkInit.LoginType.selsaren && PlayerPrefs.HasKey("SelsarenChoose_name"))
        {
            ClickItem(PlayerPrefs.GetString("SelsarenChoose_name"));
        }
	}
	private void ChangeStatus(Transform item, ItemStatus status)
	{
		if (item == null) return;
		// Any status other than selected keeps the white background.
		string spriteName = "item_white";
		switch (status)
		{
			case ItemStatus.selected: spriteName = "item_yellow"; break;
		}
		if (item.FindChild("bg") != null)
		{
			item.FindChild("bg").GetComponent<UISprite>().spriteName = spriteName;
		}
	}
	/// <summary>
	/// 點擊Item
	/// </summary>
	/// <param name="name"></param>
	public void ClickItem(string name)
	{
        if (SdkInit.g_loginType == SdkInit.LoginType.selsaren) PlayerPrefs.SetString("SelsarenChoose_name", name);
		// Parses the digits after ITEM_PREP, so "item_3" gives 3. Indexes outside the server list
		// are ignored by the next check.
		int index = System.Convert.ToInt32(name.Substring(name.IndexOf(ITEM_PREP) + ITEM_PREP.Length));
		if (index < 0 || index >= m_serverData.Length) return;
		// Re-clicking the selected item does nothing, but on selsaren the name has already been saved.
		if (index == m_selected) return;
		// The new item is highlighted before the old one is cleared, and both are looked up by
		// name under m_List.
		Transform tItem = m_List.FindChild(name);
		ChangeStatus(tItem, ItemStatus.selected);
		if (m_selected != -1)
		{
			Transform tOldItem = m_List.FindChild(ITEM_PREP + m_selected);
			ChangeStatus(tOldItem, ItemStatus.none);
		}
		m_selected = index;
	}
	public void ClickConfirm()
	{
		// ChooseServerClick turns the loading state on before it sends ClickConfirm, so each early
		// return here switches it back off.
		if (m_selected == -1)
		{
			m_LastLogin.text = "[ff2222]" + MutliLanguage.GetText("login_please_choose_server");
		    _System.netWorld.SetLoading(false, false);   
			return;
		}
		SdkInit._ServerData s = m_serverData[m_selected];
		// A server with condition 0 shows its description in a box wired to exit instead of
		// connecting.
		if (s.condition == 0)
		{
			UIManager.ConfirmMessageBox(this.transform, s.description, "exit", string.Empty);
		    _System.netWorld.SetLoading(false, false);   
			return;
		}
        _System.loadRes.SetLoading();
		// The connection target goes into static NetWorld fields, which StartLink runs after.
		NetWorld.serverIp = m_serverData[m_selected].serverIp;
		NetWorld.serverPort = m_serverData[m_selected].serverPort;
		NetWorld.zone = m_serverData[m_selected].zoneName;
		SdkInit.g_serverChoosed = m_serverData[m_selected].serverId;
		_System.netWorld.StartLink();
		SdkInit.SendClientRecord(SdkInit.RecordStep.ChooseServerEnd);
	}
    public void exit()
    {
        Application.Quit(); 
    }
}
