using UnityEngine;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

/// <summary>
/// Palace (Ground) screen: salary and levy (FengLu_UI), generals (General_UI), formation
/// (BuZhen_UI) and constellation (XingXiu_UI). Keeps the heroes, their equipment and the bag
/// equipment, fills the generals page itself and hands the other replies to the page scripts.
/// </summary>
public class GDManager : MonoBehaviour
{
	/// <summary>
	/// Item shown by the equipment tip window ("windows").
	/// </summary>
	public CitemInfo equip_save;

	static readonly string[] pages = { "FengLu_UI", "General_UI", "BuZhen_UI", "XingXiu_UI" };
	Transform cur_page;

	Dictionary<int, CHero> hero_list = new Dictionary<int, CHero>();
	Dictionary<int, heroequip> equip_list = new Dictionary<int, heroequip>();
	Dictionary<int, CitemInfo> equiplist = new Dictionary<int, CitemInfo>();
	/// <summary>
	/// Hero the generals page shows; bag equipment is put on it.
	/// </summary>
	public int cur_hero_id = -1;

	void Awake()
	{
		cur_page = FindPage();
	}

	/// <summary>
	/// A page loaded after DeleteObject becomes the current one at the end of the frame.
	/// </summary>
	void LateUpdate()
	{
		if (cur_page == null)
			cur_page = FindPage();
	}

	Transform FindPage()
	{
		return TabManager_h.FindPage(transform, pages);
	}

	/// <summary>
	/// Removes the shown page, the hero model it shows and any rank-up or tip window opened over it.
	/// </summary>
	public void DeleteObject()
	{
		close_show();
		if (cur_page != null)
			UISystemManager.uiManager.DestroyResources(cur_page.gameObject);
		cur_page = null;
		Transform t = transform.FindChild("Shengguan_UI");
		if (t != null)
			UISystemManager.uiManager.DestroyResources(t.gameObject);
		t = transform.FindChild("windows");
		if (t != null)
			UISystemManager.uiManager.DestroyResources(t.gameObject);
	}

	public void close_show()
	{
		_System.battle.showRole.DestroyShoeRoleMod();
		_System.Instance.SetBattleCamera(false);
	}

	public XingXiu_UI get_xingxiu()
	{
		return transform.FindChild("XingXiu_UI").GetComponent<XingXiu_UI>();
	}

	public BuZhenManager get_buzhen()
	{
		return transform.FindChild("BuZhen_UI").GetComponent<BuZhenManager>();
	}

	/// <summary>
	/// The generals page is run by this manager.
	/// </summary>
	public GDManager get_generalui()
	{
		return this;
	}

	#region formation
	public void SetBuZhenUI(Dictionary<int, CHero> _list, int[] _pos, int _max)
	{
		BuZhenManager bz = get_buzhen();
		bz.SetGeneraList(_list, _pos);
		bz.SetMaxWarCount(_max);
		bz.SetBuZhenList(_pos);
		bz.get_speed();
	}

	/// <summary>
	/// Places the number markers on the occupied formation slots.
	/// </summary>
	public void show_num(int[] _pos)
	{
		get_buzhen().GetComponentInChildren<BuZhen_num_show>().Set_icon_pos(_pos);
	}
	#endregion

	#region generals
	public void set_hero_list(Dictionary<int, CHero> _list)
	{
		hero_list = _list;
	}

	public void set_equip_list(Dictionary<int, heroequip> _list)
	{
		equip_list = _list;
	}

	public void set_equiplist(Dictionary<int, CitemInfo> _list)
	{
		equiplist = _list;
	}

	/// <summary>
	/// Fills the generals page: hero cards, bag equipment, and the hero at position _index chosen
	/// and shown.
	/// </summary>
	public void SetWJDate(Dictionary<int, CHero> _list, int _index)
	{
		Transform page = transform.FindChild("General_UI");
		if (page == null)
			return;
		WJ_head_List heads = page.GetComponentInChildren<WJ_head_List>();
		heads.Set_head_List(_list);
		page.GetComponentInChildren<WJ_Bag_List_Manager>().Set_bg_list(equiplist);
		int i = 0;
		foreach (int id in _list.Keys)
		{
			if (i == _index)
			{
				heads.Set_Head_Choose(heads.list_panel.GetChild(i));
				ShowHero(id);
				break;
			}
			i++;
		}
	}

	/// <summary>
	/// Shows a hero: its equipment in the page's slots "equip/1".."4" (weapon, armour, two
	/// jewels) and its model.
	/// </summary>
	public void ShowHero(int id)
	{
		cur_hero_id = id;
		heroequip h;
		Transform slots = transform.FindChild("General_UI/equip");
		if (slots == null || !equip_list.TryGetValue(id, out h))
			return;
		for (int i = 1; i < 5; i++)
		{
			UISprite icon = slots.FindChild(i.ToString()).GetComponent<UISprite>();
			icon.enabled = h.equipments[i] != null;
			if (icon.enabled)
				icon.spriteName = _System.dateBase.toolinfo[h.equipments[i].toolIndexName].tu_name;
		}
		ReloadShow();
	}

	/// <summary>
	/// Opens the item tip ("windows") for a bag equipment.
	/// </summary>
	public void ShowTip(int myToolId)
	{
		equip_save = equiplist[myToolId];
		Transform old = transform.FindChild("windows");
		if (old != null)
			UISystemManager.uiManager.DestroyResources(old.gameObject);
		UISystemManager.uiManager.GetLoadWondows("Ground/windows", transform);
	}

	/// <summary>
	/// Draws the chosen hero's model again, e.g. after the halo or wing setting changed.
	/// </summary>
	public void ReloadShow()
	{
		heroequip h;
		if (!equip_list.TryGetValue(cur_hero_id, out h))
			return;
		string equip = string.Empty;
		string role_id = string.Empty;
		int awakeLevel = 0;
		Vector3 pos = new Vector3(-338f, -55.53f, 0f);
		Vector3 scal = new Vector3(0.9f, 0.9f, 0);
		if (h.equipments[2] != null)
			role_id = h.equipments[2].toolIndexName;
		if (h.equipments[1] != null)
		{
			equip = h.equipments[1].toolIndexName;
			awakeLevel = h.equipments[1].awakeLevel;
		}
		if (h.heroid == 0)
		{
			_System.battle.showRole.DestroyShoeRoleMod();
			string wing = GameDate.showConstelWing && GameDate.wingType > 0 ? ((Wings_Type)(GameDate.wingType - 1)).ToString() : string.Empty;
			_System.battle.showRole.SetHeroShow(_System.gamedate.GetMainDate().gender, h.type, role_id, equip,
				pos, scal, wing, false, string.Empty, awakeLevel, GameDate.showHalo && h.quality > 4);
		}
		else
		{
			_System.battle.showRole.SetRoleShow(h.heroid, equip, pos, scal, awakeLevel, GameDate.showHalo && h.quality > 4);
		}
		_System.Instance.SetBattleCamera(true);
	}

	/// <summary>
	/// Reply of an equipment change, laid out as the hero page's: the heroes ("heroList", each with
	/// "heroId" and its slots "equipments" keyed "1".."4") and the bag ("toolList"). The chosen
	/// hero stays chosen.
	/// </summary>
	public void Set_change_equip_info(ISFSObject _result)
	{
		ISFSArray heroes = _result.GetSFSArray("heroList");
		for (int n = 0; n < heroes.Count; n++)
		{
			heroequip h;
			ISFSObject hero = heroes.GetSFSObject(n);
			if (!equip_list.TryGetValue(hero.GetInt("heroId"), out h))
				continue;
			ISFSObject eq = hero.GetSFSObject("equipments");
			for (int i = 1; i < 5; i++)
			{
				ISFSObject item = eq.GetSFSObject(i.ToString());
				h.equipments[i] = item == null ? null : _System.netWorld.getb_item(item);
			}
		}
		Dictionary<int, CitemInfo> bag = new Dictionary<int, CitemInfo>();
		ISFSArray tools = _result.GetSFSArray("toolList");
		for (int i = 0; i < tools.Count; i++)
		{
			CitemInfo item = _System.netWorld.getb_item(tools.GetSFSObject(i));
			bag[item.myToolId] = item;
		}
		equiplist = bag;
		Transform page = transform.FindChild("General_UI");
		if (page != null)
			page.GetComponentInChildren<WJ_Bag_List_Manager>().Set_bg_list(equiplist);
		ShowHero(cur_hero_id);
	}
	#endregion

	#region salary and levy
	FengluUI fenglu()
	{
		Transform t = transform.FindChild("FengLu_UI");
		return t == null ? null : t.GetComponent<FengluUI>();
	}

	/// <summary>
	/// Palace page reply: salary and levy state for the FengLu_UI page.
	/// </summary>
	public void SetFengluUI(ISFSObject _result)
	{
		FengluUI page = fenglu();
		if (page == null)
			return;
		FLManager.FLDate date = new FLManager.FLDate();
		date.Postion = _result.GetUtfString("Postion");
		date.CurReputation = _result.GetInt("CurReputation");
		date.CanGetSalary = _result.GetBool("CanGetSalary");
		date.CanForce = _result.GetBool("CanForce");
		date.Coin = _result.GetInt("Coin");
		date.Jianghun = _result.GetInt("Jianghun");
		date.UseGold = _result.GetInt("UseGold");
		date.UseGold10 = _result.GetInt("UseGold10");
		date.UseGold20 = _result.GetInt("UseGold20");
		date.Event = _result.GetUtfString("Event");
		date.qiangzheng_money = _result.GetInt("ForceCoin");
		date.haveForce = _result.GetInt("haveForce");
		date.maxForce = _result.GetInt("maxForce");
		date.JiangHunCanForce = _result.GetBool("JiangHunCanForce");
		date.JiangHunHaveForce = _result.GetInt("JiangHunHaveForce");
		date.UseJiangHunGold = _result.GetInt("useJiangHunGold");
		date.UseJiangHunGold10 = _result.GetInt("useJiangHunGold10");
		date.UseJiangHunGold20 = _result.GetInt("useJiangHunGold20");
		page.SetUI(date);
		page.SetLingqu(date.CanGetSalary);
	}

	/// <summary>
	/// Salary reply: the salary button stays usable only while "CanGetSalary" is true; the money
	/// shows the salary taken.
	/// </summary>
	public void SetLingqu(ISFSObject _result)
	{
		FengluUI page = fenglu();
		if (page == null)
			return;
		page.SetLingqu(_result.GetBool("CanGetSalary"));
		page.Setmoney();
	}

	public void QZ_Event(FLManager.QZDate _data)
	{
		FengluUI page = fenglu();
		if (page != null)
			page.SetQZUI(_data);
	}

	/// <summary>
	/// Fills the rank-up window: the GZManager in Shengguan_UI names the label groups ("current" and
	/// "after") and their position, reputation, effect and coin labels. The salary page shows the
	/// current position.
	/// </summary>
	public void SetShengGuanUI(SGMannager.SGDate _data)
	{
		Transform win = transform.FindChild("Shengguan_UI");
		if (win == null)
			return;
		GZManager gz = win.GetComponentInChildren<GZManager>();
		Transform cur = gz.transform.FindChild(gz.current);
		Transform aft = gz.transform.FindChild(gz.after);
		cur.FindChild(gz.cur_gz).GetComponent<UILabel>().text = _data.CurPostion;
		cur.FindChild(gz.cur_sw).GetComponent<UILabel>().text = _data.CurReputation.ToString();
		cur.FindChild(gz.cur_sx).GetComponent<UILabel>().text = _data.CurMsg;
		cur.FindChild(gz.cur_jb).GetComponent<UILabel>().text = _data.CurCoin.ToString();
		aft.FindChild(gz.aft_gz).GetComponent<UILabel>().text = _data.NextPostion;
		aft.FindChild(gz.aft_sw).GetComponent<UILabel>().text = _data.NextReputation.ToString();
		aft.FindChild(gz.aft_sx).GetComponent<UILabel>().text = _data.NextMsg;
		aft.FindChild(gz.aft_jb).GetComponent<UILabel>().text = _data.NextCoin.ToString();
		FengluUI page = fenglu();
		if (page != null)
			page.zhiwei.text = _data.CurPostion;
	}
	#endregion
}
