using UnityEngine;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

/// <summary>
/// The lucky tree screen (UI/LuckyTreeUI): the shown tree (own or a friend's), the friend list
/// (items named by user id, -1 for the own tree, clicked through LuckyTreeClick), the watering
/// record, the explanation and the ruyi fruit reward windows.
/// </summary>
public class LuckyTreeManager : MonoBehaviour
{
	/// <summary>
	/// One-key watering of every friend's tree is switched on.
	/// </summary>
	public bool water_all;
	/// <summary>
	/// The friend whose tree is shown; watering and visiting aim at this friend.
	/// </summary>
	public int save_firendid;
	/// <summary>
	/// The chosen list entry: a friend's user id, or -1 for the own tree.
	/// </summary>
	public int choose_num = -1;
	public LuckyTreeMainType type = LuckyTreeMainType.self;
	public bool isHaveLuckyFruit;

	[SerializeField]
	private UILabel ownerName;
	[SerializeField]
	private UILabel treeLevel;
	[SerializeField]
	private UILabel waterCount;
	[SerializeField]
	private Transform friendList;
	[SerializeField]
	private Transform noFriendBtn;
	[SerializeField]
	private UISprite luckyFruit;
	[SerializeField]
	private Transform visitBtn;

	CFriendInfo[] m_friends = new CFriendInfo[0];
	string[] m_records = new string[0];
	LuckyTreeReward[] m_curReward = new LuckyTreeReward[0];
	LuckyTreeReward[] m_nextReward = new LuckyTreeReward[0];

	public CFriendInfo[] GetFriendListInfo()
	{
		return m_friends;
	}

	public void SetOneselfLuckTree(ISFSObject result)
	{
		type = LuckyTreeMainType.self;
		choose_num = -1;
		ISFSArray array = result.GetSFSArray("friendList");
		m_friends = new CFriendInfo[array.Count];
		for (int i = 0; i < array.Count; i++)
		{
			ISFSObject o = array.GetSFSObject(i);
			CFriendInfo f = new CFriendInfo();
			f.userId = o.GetInt("userId");
			f.userRoleId = o.GetInt("userRoleId");
			f.name = o.GetUtfString("name");
			f.level = o.GetInt("level");
			f.country = o.GetInt("country");
			f.avataId = o.GetInt("avataId");
			f.waterAble = o.GetBool("waterAble");
			f.pickAble = o.GetBool("pickAble");
			m_friends[i] = f;
		}
		m_records = result.GetUtfStringArray("waterRecord");
		isHaveLuckyFruit = result.GetBool("haveLuckyFruit");
		m_curReward = ReadReward(result.GetSFSArray("reward"));
		m_nextReward = ReadReward(result.GetSFSArray("nextReward"));
		SetTreeInfo(result);
		UpdateFriendList();
	}

	/// <summary>
	/// A friend's tree (userId is its owner, also when it was opened from the friend's town): the
	/// friend list stays as the own reply gave it, with this friend marked.
	/// </summary>
	public void SetotherLuckTree(ISFSObject result)
	{
		type = LuckyTreeMainType.other;
		save_firendid = choose_num = result.GetInt("userId");
		SetTreeInfo(result);
		UpdateFriendList();
	}

	/// <summary>
	/// The watered tree's new state; watering the own tree can ripen its fruit.
	/// </summary>
	public void SetwaterTree(ISFSObject result)
	{
		ShowMsg(result);
		if (type == LuckyTreeMainType.self)
			isHaveLuckyFruit = result.GetBool("haveLuckyFruit");
		// Watering a friend uses up that friend's watering for today.
		foreach (CFriendInfo f in m_friends)
		{
			if (type != LuckyTreeMainType.self && f.userId == save_firendid)
				f.waterAble = false;
		}
		SetTreeInfo(result);
		UpdateFriendList();
	}

	public void Set_waterAll(ISFSObject result)
	{
		ShowMsg(result);
		foreach (CFriendInfo f in m_friends)
			f.waterAble = false;
		UpdateFriendList();
	}

	public void SetgetRuyiguo(ISFSObject result)
	{
		isHaveLuckyFruit = false;
		luckyFruit.enabled = false;
		UISystemManager.uiManager.Warm_get_item(result.GetSFSObject("reward"));
	}

	public void SetLuckyTreeExplain()
	{
		Transform t = UISystemManager.uiManager.GetLoadUI("LuckyTreeUI", transform, "Record");
		if (t != null)
			t.GetComponent<LuckyTreeRecord>().SetLuckyTreeExplain();
	}

	public void SetRecord()
	{
		Transform t = UISystemManager.uiManager.GetLoadUI("LuckyTreeUI", transform, "Record");
		if (t != null)
			t.GetComponent<LuckyTreeRecord>().SetRecord(m_records);
	}

	/// <summary>
	/// Shows the fruit that can be collected now, or else what the next fruit will give.
	/// </summary>
	public void SetLuckyTreeReward()
	{
		Transform t = UISystemManager.uiManager.GetLoadUI("LuckyTreeUI", transform, "Reward");
		if (t != null)
			t.GetComponent<CLuckyTreeReward>().SetLuckTreeRewardInfo(isHaveLuckyFruit ? m_curReward : m_nextReward, isHaveLuckyFruit);
	}

	static LuckyTreeReward[] ReadReward(ISFSArray array)
	{
		LuckyTreeReward[] list = new LuckyTreeReward[array.Count];
		for (int i = 0; i < array.Count; i++)
		{
			ISFSObject o = array.GetSFSObject(i);
			list[i] = new LuckyTreeReward();
			list[i].toolIndexName = o.GetUtfString("toolIndexName");
			list[i].toolName = o.GetUtfString("toolName");
			list[i].count = o.GetInt("count");
		}
		return list;
	}

	/// <summary>
	/// The fruit hangs on the own tree only; the visit button is for a friend's tree.
	/// </summary>
	void SetTreeInfo(ISFSObject result)
	{
		ownerName.text = result.GetUtfString("name");
		treeLevel.text = "Lv" + result.GetInt("level");
		waterCount.text = result.GetInt("waterCount") + "/" + result.GetInt("maxWaterCount");
		luckyFruit.enabled = type == LuckyTreeMainType.self && isHaveLuckyFruit;
		UISystemManager.uiManager.set_enable(visitBtn, type == LuckyTreeMainType.other, true);
	}

	void ShowMsg(ISFSObject result)
	{
		if (result.ContainsKey("msg"))
			UISystemManager.uiManager.Load_Tx_Warming(result.GetUtfString("msg"), 1);
	}

	/// <summary>
	/// Items are named by user id (the own tree -1), which LuckyTreeClick reads; the water and pick
	/// marks show what can still be done on that tree, the choose mark the tree shown.
	/// </summary>
	void UpdateFriendList()
	{
		for (int i = friendList.childCount - 1; i >= 0; i--)
			Destroy(friendList.GetChild(i).gameObject);
		UISystemManager.uiManager.set_enable(noFriendBtn, m_friends.Length == 0, true);
		GameObject itemRes = Resources.Load("UI/LuckyTreeUI/FriendItem") as GameObject;
		for (int i = -1; i < m_friends.Length; i++)
		{
			GameObject go = Instantiate(itemRes) as GameObject;
			Transform t = go.transform;
			t.parent = friendList;
			t.localScale = itemRes.transform.localScale;
			t.localPosition = itemRes.transform.localPosition;
			if (i < 0)
			{
				t.name = "-1";
				t.FindChild("name").GetComponent<UILabel>().text = _System.gamedate.GetMainDate().userRoleName;
				t.FindChild("water").GetComponent<UISprite>().enabled = false;
				t.FindChild("pick").GetComponent<UISprite>().enabled = false;
				t.FindChild("choose").GetComponent<UISprite>().enabled = choose_num == -1;
				continue;
			}
			t.name = m_friends[i].userId.ToString();
			t.FindChild("name").GetComponent<UILabel>().text = m_friends[i].name;
			t.FindChild("water").GetComponent<UISprite>().enabled = m_friends[i].waterAble;
			t.FindChild("pick").GetComponent<UISprite>().enabled = m_friends[i].pickAble;
			t.FindChild("choose").GetComponent<UISprite>().enabled = choose_num == m_friends[i].userId;
		}
		friendList.GetComponent<UIGrid>().repositionNow = true;
	}
}
