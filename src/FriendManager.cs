using UnityEngine;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

/// <summary>
/// The friend screen (UI/Friend). It keeps the friend, request and recommend lists from the
/// Friend.* replies and shows the current one in List_UI/List. Items and the request box report
/// their clicks through SendMessageToGameObject (ClickItem, ClickRequestBox).
/// </summary>
public class FriendManager : MonoBehaviour
{
	public enum List_Type
	{
		unknown,
		friend,
		request,
		recommend
	}

	public class FriendItem
	{
		public int userId;
		public int roleId;
		public string name;
		public int level;
		public int head;
		public int country;
		public int sex;
	}

	const string LIST_UI = "List_UI";
	const string INVITE_UI = "Invite_UI";
	const string ITEM_PREP = "item_";

	[SerializeField]
	private UILabel friendCount;
	[SerializeField]
	private UILabel requestCount;

	List_Type m_type = List_Type.unknown;
	List<FriendItem> m_friendList = new List<FriendItem>();
	List<FriendItem> m_requestList = new List<FriendItem>();
	List<FriendItem> m_recommendList = new List<FriendItem>();
	/// <summary>
	/// Index in the shown list of the item whose box is open; DeleteItem removes it.
	/// </summary>
	int m_chooseIndex = -1;

	/// <summary>
	/// Returns the sex mark shown after a name: 1 is male, anything else female.
	/// </summary>
	public static string getSexMark(int sex)
	{
		return sex == 1 ? Constants.sexal_b : Constants.sexal_g;
	}

	static List<FriendItem> ReadList(ISFSObject result, string key)
	{
		List<FriendItem> list = new List<FriendItem>();
		ISFSArray array = result.GetSFSArray(key);
		for (int i = 0; i < array.Count; i++)
		{
			ISFSObject o = array.GetSFSObject(i);
			FriendItem f = new FriendItem();
			f.userId = o.GetInt("userId");
			f.roleId = o.GetInt("roleId");
			f.name = o.GetUtfString("name");
			f.level = o.GetInt("level");
			f.head = o.GetInt("head");
			f.country = o.GetInt("country");
			f.sex = o.GetInt("sex");
			list.Add(f);
		}
		return list;
	}

	public void SetFriendList(ISFSObject result)
	{
		m_friendList = ReadList(result, "friendList");
		m_type = List_Type.friend;
	}

	public void SetRequestList(ISFSObject result)
	{
		m_requestList = ReadList(result, "requestList");
		m_type = List_Type.request;
	}

	public void SetRecommendList(ISFSObject result)
	{
		m_recommendList = ReadList(result, "recommendList");
		m_type = List_Type.recommend;
	}

	public void ClearRequestList()
	{
		m_requestList.Clear();
	}

	public void SetListType(List_Type type)
	{
		m_type = type;
	}

	List<FriendItem> CurrentList()
	{
		switch (m_type)
		{
			case List_Type.friend: return m_friendList;
			case List_Type.request: return m_requestList;
			case List_Type.recommend: return m_recommendList;
		}
		return new List<FriendItem>();
	}

	/// <summary>
	/// Counts the server adds to Friend.* replies; a reply without them leaves the labels.
	/// </summary>
	public void UpdateCurrentData(ISFSObject result)
	{
		if (result.ContainsKey("friendCount"))
			friendCount.text = result.GetInt("friendCount") + "/" + result.GetInt("friendMaxCount");
		if (result.ContainsKey("requestCount"))
			requestCount.text = result.GetInt("requestCount").ToString();
	}

	/// <summary>
	/// Rebuilds List_UI/List from the current list. An empty friend list shows NoFrindTips instead.
	/// </summary>
	public void UpdateShowList()
	{
		Transform listUI = transform.FindChild(LIST_UI);
		if (listUI == null)
			return;
		Transform listTran = listUI.FindChild("List");
		for (int i = listTran.childCount - 1; i >= 0; i--)
		{
			Transform old = listTran.GetChild(i);
			old.parent = null;
			Destroy(old.gameObject);
		}
		Transform box = listUI.FindChild("Option_Box_Request(Clone)");
		if (box != null)
			Destroy(box.gameObject);
		m_chooseIndex = -1;
		// The request list offers clear and agree-all, the recommend list ask-all and another batch.
		UISystemManager.uiManager.set_enable(listUI.FindChild("Request"), m_type == List_Type.request, true);
		UISystemManager.uiManager.set_enable(listUI.FindChild("Recommend"), m_type == List_Type.recommend, true);

		List<FriendItem> list = CurrentList();
		Transform tips = listUI.FindChild("NoFrindTips");
		if (list.Count == 0 && m_type == List_Type.friend)
		{
			if (tips == null)
				UISystemManager.uiManager.GetLoadUI("Friend", listUI, "NoFrindTips");
			return;
		}
		if (tips != null)
		{
			tips.parent = null;
			Destroy(tips.gameObject);
		}

		GameObject itemRes = Resources.Load("UI/Friend/Friend_Item") as GameObject;
		for (int i = 0; i < list.Count; i++)
		{
			GameObject go = Instantiate(itemRes) as GameObject;
			Transform t = go.transform;
			go.name = ITEM_PREP + i;
			t.parent = listTran;
			t.localScale = itemRes.transform.localScale;
			t.localPosition = itemRes.transform.localPosition;
			t.name = go.name;
			t.FindChild("name").GetComponent<UILabel>().text = list[i].name + getSexMark(list[i].sex);
			t.FindChild("level").GetComponent<UILabel>().text = "Lv" + list[i].level;
			t.FindChild("head").FindChild("head").GetComponent<UISprite>().spriteName = _System.pubElemt.GetHeadName(list[i].head);
			SendMessageToGameObject click = t.GetComponent<SendMessageToGameObject>();
			click.SetSender(gameObject);
			click.SetFunction("ClickItem");
		}
		listTran.GetComponent<UIGrid>().repositionNow = true;
	}

	/// <summary>
	/// A friend opens the common option box; a request or a recommendation opens the request box.
	/// </summary>
	void ClickItem(string itemName)
	{
		int index = System.Convert.ToInt32(itemName.Substring(ITEM_PREP.Length));
		List<FriendItem> list = CurrentList();
		if (index < 0 || index >= list.Count)
			return;
		m_chooseIndex = index;
		FriendItem f = list[index];
		Transform listUI = transform.FindChild(LIST_UI);
		if (m_type == List_Type.friend)
		{
			UISystemManager.uiManager.OptionBox(listUI, f.name, f.userId, f.roleId, true);
			return;
		}
		Transform old = listUI.FindChild("Option_Box_Request(Clone)");
		if (old != null)
		{
			old.parent = null;
			Destroy(old.gameObject);
		}
		GameObject res = Resources.Load("UI/Friend/Option_Box_Request") as GameObject;
		GameObject box = Instantiate(res) as GameObject;
		box.transform.parent = listUI;
		box.transform.localScale = res.transform.localScale;
		box.transform.localPosition = res.transform.localPosition;
		box.transform.FindChild("name").GetComponent<UILabel>().text = f.name;
		UISystemManager.uiManager.set_enable(box.transform.FindChild("Btn_Add_Friend"), m_type == List_Type.recommend, true);
		UISystemManager.uiManager.set_enable(box.transform.FindChild("Btn_Agree"), m_type == List_Type.request, true);
		UISystemManager.uiManager.set_enable(box.transform.FindChild("Btn_Refuse"), m_type == List_Type.request, true);
		foreach (Transform btn in box.transform)
		{
			SendMessageToGameObject click = btn.GetComponent<SendMessageToGameObject>();
			if (click == null)
				continue;
			click.SetSender(gameObject);
			click.SetFunction("ClickRequestBox");
		}
	}

	/// <summary>
	/// Buttons of the request box: add (recommendation), agree or refuse (request), close.
	/// </summary>
	void ClickRequestBox(string btnName)
	{
		Transform box = transform.FindChild(LIST_UI).FindChild("Option_Box_Request(Clone)");
		List<FriendItem> list = CurrentList();
		if (btnName != "Close" && m_chooseIndex >= 0 && m_chooseIndex < list.Count)
		{
			FriendItem f = list[m_chooseIndex];
			SFSObject param = new SFSObject();
			param.PutInt("friendUserId", f.userId);
			param.PutInt("friendRoleId", f.roleId);
			switch (btnName)
			{
				case "Btn_Add_Friend":
					_System.netWorld.Sendqestion("Friend.sendAddRequest", param, false);
					break;
				case "Btn_Agree":
				case "Btn_Refuse":
					param.PutBool("approve", btnName == "Btn_Agree");
					_System.netWorld.Sendqestion("Friend.approveAddRequest", param, false);
					// The approve reply carries nothing, so the request is taken off here.
					list.RemoveAt(m_chooseIndex);
					UpdateShowList();
					return;
			}
		}
		if (box != null)
			Destroy(box.gameObject);
	}

	/// <summary>
	/// Removes the friend whose option box sent Friend.deleteFriend, after the server confirmed it.
	/// </summary>
	public void DeleteItem()
	{
		if (m_chooseIndex >= 0 && m_chooseIndex < m_friendList.Count)
			m_friendList.RemoveAt(m_chooseIndex);
		UpdateShowList();
	}

	/// <summary>
	/// Removes the tab pages at once (detached first, as Destroy waits for the frame's end), so the
	/// tab can load its page again under the same name.
	/// </summary>
	public void DeleteChild()
	{
		foreach (string page in new string[] { LIST_UI, INVITE_UI })
		{
			Transform t = transform.FindChild(page);
			if (t == null)
				continue;
			t.parent = null;
			Destroy(t.gameObject);
		}
		m_chooseIndex = -1;
	}

	/// <summary>
	/// The "no friend" tip leads to the recommend list.
	/// </summary>
	void NoFrindTips()
	{
		DeleteChild();
		UISystemManager.uiManager.GetLoadUI("Friend", transform, LIST_UI);
		_System.netWorld.SendQuestionScenceInfo("Friend.getRecommendList", false);
	}

	/// <summary>
	/// Asks everyone in the recommend list at once.
	/// </summary>
	void SendRequestBatch()
	{
		int[] ids = new int[m_recommendList.Count];
		for (int i = 0; i < ids.Length; i++)
			ids[i] = m_recommendList[i].userId;
		SFSObject param = new SFSObject();
		param.PutIntArray("userIds", ids);
		_System.netWorld.Sendqestion("Friend.sendRequestBatch", param, false);
	}

	/// <summary>
	/// MessageBox callback: requests the shown list again.
	/// </summary>
	void RereshList()
	{
		switch (m_type)
		{
			case List_Type.friend:
				_System.netWorld.SendQuestionScenceInfo("Friend.getFriendList", false);
				break;
			case List_Type.request:
				_System.netWorld.SendQuestionScenceInfo("Friend.getRequestList", false);
				break;
			case List_Type.recommend:
				_System.netWorld.SendQuestionScenceInfo("Friend.getRecommendList", false);
				break;
		}
	}

	public void OnResponseChatToUser(ISFSObject result)
	{
		if (result.ContainsKey("msg"))
			UISystemManager.uiManager.Load_Tx_Warming(result.GetUtfString("msg"), 1);
	}
}
