using UnityEngine;
using System;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

/// <summary>
/// The screen over a visited friend's town (UI/Visit_UI): the friend's name and level, a row of
/// heroes (item_0, item_1, ... with VisitClick) and the shown hero model. Filled from the
/// Friend.visitFriend reply.
/// </summary>
public class VisitManager : MonoBehaviour
{
	/// <summary>
	/// One hero of a shown player; id 0 is the player's own character, whose head is an avatar id.
	/// </summary>
	public class HeroInfo
	{
		public int id;
		public string name;
		public string head;
		public int quality;
		public int level;
		public string weapon;
		public string armor;
		public int AwakeLevel;
	}

	/// <summary>
	/// The visited player.
	/// </summary>
	public class BasicInfo
	{
		public int userId;
		public int roleId;
		public string name;
		public int level;
		public int country;
		public int sex;
		public int type;
		public int wing;
		public bool showHalo;
		public string ride;
	}

	public const string ITEM_PREP = "item_";

	[SerializeField]
	private UILabel nameLabel;
	[SerializeField]
	private UILabel levelLabel;
	[SerializeField]
	private UILabel heroName;
	[SerializeField]
	private Transform heroList;
	[SerializeField]
	private Transform chooseMark;
	[SerializeField]
	private Transform onekeyGet;
	[SerializeField]
	private Vector3 showPos = new Vector3(-202, -85.7f, 0f);
	[SerializeField]
	private Vector3 showScale = new Vector3(0.9f, 0.9f, 0);

	BasicInfo m_info = new BasicInfo();
	List<HeroInfo> m_heros = new List<HeroInfo>();
	List<Transform> m_items = new List<Transform>();
	int m_curSelected = -1;

	public int getUserId()
	{
		return m_info.userId;
	}

	public int getRoleId()
	{
		return m_info.roleId;
	}

	/// <summary>
	/// Shows or hides the one-key pick-up button, which is only there while drops lie in the town.
	/// </summary>
	public void set_onekey_get(bool show)
	{
		UISystemManager.uiManager.set_enable(onekeyGet, show, true);
	}

	public void SetDataFromSfs(ISFSObject result)
	{
		m_info = new BasicInfo();
		m_info.userId = result.GetInt("userId");
		m_info.roleId = result.GetInt("roleId");
		m_info.name = result.GetUtfString("name");
		m_info.level = result.GetInt("level");
		m_info.country = result.GetInt("country");
		m_info.sex = result.GetInt("sex");
		m_info.type = result.GetInt("type");
		m_info.wing = result.GetInt("wing");
		m_info.showHalo = result.GetBool("showLightWing");
		m_info.ride = result.GetUtfString("ride");

		// Same hero layout as the duplicate master reply: equipment slot "1" is the weapon, "2"
		// the armor.
		m_heros.Clear();
		ISFSArray heros = result.GetSFSArray("heroList");
		foreach (ISFSObject ob in heros)
		{
			HeroInfo hero = new HeroInfo();
			hero.id = ob.GetInt("heroId");
			hero.name = hero.id == 0 ? m_info.name : ob.GetUtfString("name");
			hero.head = ob.GetUtfString("head");
			hero.quality = ob.GetInt("quality");
			hero.level = ob.GetInt("level");
			ISFSObject gears = ob.GetSFSObject("equipments");
			if (gears.ContainsKey("1"))
			{
				hero.weapon = gears.GetSFSObject("1").GetUtfString("toolIndexName");
				hero.AwakeLevel = gears.GetSFSObject("1").GetInt("awakenLevel");
			}
			if (gears.ContainsKey("2"))
				hero.armor = gears.GetSFSObject("2").GetUtfString("toolIndexName");
			m_heros.Add(hero);
		}
	}

	public void UpdateData()
	{
		nameLabel.text = m_info.name;
		levelLabel.text = "Lv" + m_info.level;

		// The mark is taken back first so it is not destroyed with its item.
		chooseMark.parent = transform;
		foreach (Transform t in m_items)
			Destroy(t.gameObject);
		m_items.Clear();
		GameObject itemObj = Resources.Load("UI/Visit_UI/HeroItem") as GameObject;
		for (int i = 0; i < m_heros.Count; i++)
		{
			GameObject go = Instantiate(itemObj) as GameObject;
			Transform t = go.transform;
			go.name = ITEM_PREP + i;
			t.parent = heroList;
			t.localPosition = itemObj.transform.localPosition;
			t.localScale = itemObj.transform.localScale;
			t.name = go.name;
			UISprite head = t.FindChild("Head").FindChild("head").GetComponent<UISprite>();
			head.spriteName = m_heros[i].id != 0 ? m_heros[i].head : _System.pubElemt.GetHeadName(Convert.ToInt32(m_heros[i].head));
			m_items.Add(t);
		}
		heroList.GetComponent<UIGrid>().repositionNow = true;
		m_curSelected = -1;
		if (m_heros.Count > 0)
			ClickItem(0);
	}

	/// <summary>
	/// Shows the model of hero i in the show area.
	/// </summary>
	public void ClickItem(int i)
	{
		if (i == m_curSelected || i >= m_heros.Count)
			return;
		m_curSelected = i;
		chooseMark.parent = m_items[i];
		chooseMark.localPosition = new Vector3(0, 0, -10);

		HeroInfo hero = m_heros[i];
		// Quality above 4 gets the halo; the own character also needs the player's halo switch.
		bool isLight = hero.quality > 4;
		if (hero.id == 0)
		{
			heroName.text = m_info.name;
			if (!m_info.showHalo)
				isLight = false;
			_System.battle.showRole.SetHeroShow(m_info.sex, m_info.type, hero.armor, hero.weapon, showPos, showScale, ((Wings_Type)(m_info.wing - 1)).ToString(), true, m_info.ride, hero.AwakeLevel, isLight);
		}
		else
		{
			heroName.text = _System.pubElemt.GetQuali_Color(hero.quality) + hero.name;
			_System.battle.showRole.SetRoleShow(hero.id, hero.weapon, showPos, showScale, hero.AwakeLevel, isLight);
		}
		_System.Instance.SetBattleCamera(true);
	}

	/// <summary>
	/// The friend button opens the friend list, from which another friend can be visited.
	/// </summary>
	public void ClickFriendBtn()
	{
		_System.battle.showRole.DestroyShoeRoleMod();
		_System.Instance.SetBattleCamera(false);
		_System.netWorld.SendQuestionScenceInfo("Friend.getFriendList", true);
	}

	/// <summary>
	/// Asks to compare own heroes with the visited friend's; the reply opens Visit_Compare_UI.
	/// </summary>
	public void SendCompareRequest()
	{
		SFSObject param = new SFSObject();
		param.PutInt("friendUserId", m_info.userId);
		param.PutInt("friendRoleId", m_info.roleId);
		_System.netWorld.Sendqestion("Friend.compareHero", param, false);
	}
}
