using UnityEngine;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

/// <summary>
/// Blacksmith (SBF) screen. Keeps the heroes, their equipment and the bag items the sub-pages
/// (strengthen, cast, fengmo, awaken, jewel compound and inlay) read, and swaps those pages.
/// </summary>
public class SBFManager : MonoBehaviour
{
	/// <summary>
	/// Item shown by the equipment tip window ("windows").
	/// </summary>
	public CitemInfo equip_save;

	/// <summary>
	/// Time of the last strengthen click, used as a debounce.
	/// </summary>
	public float click_wait;

	[SerializeField]
	private UILabel assets;
	[SerializeField]
	private UILabel gold;
	[SerializeField]
	private UILabel reputation;
	[SerializeField]
	private UILabel jianghun;

	static readonly string[] pages = { "NQH_UI", "QH_UI", "ZZ_UI", "FM_UI", "JX_UI", "HC_UI", "XQ_UI" };
	Transform cur_page;

	Dictionary<int, CHero> hero_list = new Dictionary<int, CHero>();
	Dictionary<int, heroequip> equip_list = new Dictionary<int, heroequip>();
	// Bag equipment, gems by tool id, and gems by list position for the inlay page.
	Dictionary<int, CitemInfo> equiplist = new Dictionary<int, CitemInfo>();
	Dictionary<int, CitemInfo> jewellist = new Dictionary<int, CitemInfo>();
	Dictionary<int, CitemInfo> numjewellist = new Dictionary<int, CitemInfo>();

	void Awake()
	{
		cur_page = FindPage();
	}

	void Start()
	{
		set_money();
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

	#region pages
	/// <summary>
	/// Removes the shown sub-page (the awaken page's hero model with it) together with the bag and
	/// tip windows opened over it.
	/// </summary>
	public void DeleteObject()
	{
		if (cur_page != null)
		{
			if (cur_page.GetComponent<JXManager>() != null)
				cur_page.GetComponent<JXManager>().close_show(true);
			UISystemManager.uiManager.DestroyResources(cur_page.gameObject);
		}
		cur_page = null;
		Transform t = transform.FindChild("BB_UI");
		if (t != null)
			UISystemManager.uiManager.DestroyResources(t.gameObject);
		t = transform.FindChild("windows");
		if (t != null)
			UISystemManager.uiManager.DestroyResources(t.gameObject);
	}

	/// <summary>
	/// A tab loads its page only when that page is not already shown.
	/// </summary>
	public bool LoadObject(string _name)
	{
		return transform.FindChild(_name) == null;
	}

	/// <summary>
	/// Lights the checkmark of the named tab under Main_UI and clears the others.
	/// </summary>
	public void change_choose(string _name)
	{
		Transform main = transform.FindChild("Main_UI");
		for (int i = 0; i < main.childCount; i++)
		{
			Transform tab = main.GetChild(i);
			Transform mark = tab.FindChild("Checkmark");
			if (mark != null)
				mark.GetComponent<UISprite>().alpha = tab.name == _name ? 1f : 0f;
		}
	}

	/// <summary>
	/// The shown page as "NQH", "QH", "ZZ", "FM", "JX", "HC" or "XQ"; empty when none is shown.
	/// </summary>
	public string ui_type()
	{
		Transform page = FindPage();
		if (page == null)
			return string.Empty;
		return page.name.Replace("_UI", string.Empty);
	}

	public NQHManager nqh_ui()
	{
		Transform t = transform.FindChild("NQH_UI");
		return t == null ? null : t.GetComponent<NQHManager>();
	}

	public QHManager qh_ui()
	{
		Transform t = transform.FindChild("QH_UI");
		return t == null ? null : t.GetComponent<QHManager>();
	}

	public FMManager fm_ui()
	{
		Transform t = transform.FindChild("FM_UI");
		return t == null ? null : t.GetComponent<FMManager>();
	}

	ZZManager zz_ui()
	{
		Transform t = transform.FindChild("ZZ_UI");
		return t == null ? null : t.GetComponent<ZZManager>();
	}

	public HCManager hc_ui()
	{
		Transform t = transform.FindChild("HC_UI");
		return t == null ? null : t.GetComponent<HCManager>();
	}

	public XQManager xq_ui()
	{
		Transform t = transform.FindChild("XQ_UI");
		return t == null ? null : t.GetComponent<XQManager>();
	}

	public void set_money()
	{
		CMainData md = _System.gamedate.GetMainDate();
		_System.gamedate.SetMoney(assets, md.assets);
		_System.gamedate.SetMoney(gold, md.gold);
		_System.gamedate.SetMoney(reputation, md.reputation);
		_System.gamedate.SetMoney(jianghun, md.jianghun);
	}

	/// <summary>
	/// Asks for the bag items of one kind, e.g. "TOOL_TYPE_JEWEL"; the reply fills the lists.
	/// </summary>
	public void Sendtooltype(string _type)
	{
		SFSObject obj = new SFSObject();
		obj.PutUtfString("toolType", _type);
		_System.netWorld.Sendqestion("Blacksmith.getToolList", obj, false);
	}
	#endregion

	#region heroes and equipment
	public Dictionary<int, CHero> get_hero_list()
	{
		return hero_list;
	}

	public void set_hero_list(Dictionary<int, CHero> _list)
	{
		hero_list = _list;
	}

	/// <summary>
	/// Heroes offered on the awaken page.
	/// </summary>
	public Dictionary<int, CHero> get_jxhero()
	{
		return hero_list;
	}

	public Dictionary<int, heroequip> get_equip_list()
	{
		return equip_list;
	}

	public void set_equip_list(Dictionary<int, heroequip> _list)
	{
		equip_list = _list;
	}

	public heroequip getchoosec_heroequip(int _id)
	{
		heroequip equip;
		equip_list.TryGetValue(_id, out equip);
		return equip;
	}

	/// <summary>
	/// The first hero, in list order, whose weapon can be awakened (quality 5 or above); the first
	/// hero when none can.
	/// </summary>
	public heroequip getchoosec_haveLegionWeapon()
	{
		heroequip first = null;
		foreach (int id in hero_list.Keys)
		{
			heroequip eq = getchoosec_heroequip(id);
			if (eq == null)
				continue;
			if (first == null)
				first = eq;
			if (eq.equipments[1] != null && eq.equipments[1].quality >= 5)
				return eq;
		}
		return first;
	}

	/// <summary>
	/// Heroes for the strengthen pages: "nqh" starts the new page, "qh" the old one on hero 0.
	/// </summary>
	public void SetQHDate(Dictionary<int, CHero> _list, string _type)
	{
		set_hero_list(_list);
		if (_type == "nqh")
		{
			nqh_ui().SetStart();
		}
		else if (_type == "qh")
		{
			QHManager qh = qh_ui();
			qh.SetHeroCount(_list);
			heroequip eq = getchoosec_heroequip(0);
			qh.hero_id = 0;
			qh.role_hero_id = 0;
			qh.equip_id = 0;
			qh.clear_tx();
			qh.setequipment(eq, 0);
			choose_eq(eq);
			Transform wj = qh.transform.FindChild("General_UI");
			wj.GetComponent<WJ_head_List>().Set_Head_Choose(wj.FindChild("Panel").GetChild(0));
		}
	}

	/// <summary>
	/// Selects the first filled slot (1 weapon .. 4 second jewellery) of the hero on the
	/// strengthen page.
	/// </summary>
	public void choose_eq(heroequip h)
	{
		for (int type = 1; type < 5; type++)
		{
			if (h.equipments[type] != null)
			{
				qh_ui().choose_equip(h, type);
				return;
			}
		}
	}

	public void setQH_Strengthen(QHManager.QHDate _data)
	{
		qh_ui().set_strengthen(_data);
	}

	public void Set_castMetaLinfo(ZZManager.ZZDate _data)
	{
		zz_ui().Set_castMetaLinfo(_data);
	}

	/// <summary>
	/// After a worn item changed, the page shows the same hero and slot again from the new data.
	/// </summary>
	public void reset_equipinfo()
	{
		switch (ui_type())
		{
			case "QH":
				QHManager qh = qh_ui();
				heroequip qeq = getchoosec_heroequip(qh.hero_id);
				qh.setequipment(qeq, qh.hero_id);
				qh.choose_equip(qeq, qh.type);
				break;
			case "ZZ":
				ZZManager zz = zz_ui();
				heroequip zeq = getchoosec_heroequip(zz.hero_id);
				zz.setequipment(zeq, zz.hero_id);
				zz.choose_equip(zeq, zz.type);
				break;
		}
	}

	/// <summary>
	/// After a bag item changed, the page shows it again and the bag list is redrawn.
	/// </summary>
	public void reset_b_equipinfo(int _myToolId)
	{
		CitemInfo item = getitem_equip(_myToolId);
		switch (ui_type())
		{
			case "QH":
				QHManager qh = qh_ui();
				qh.Setequip_info(item, qh.type);
				if (!qh.equip_100())
				{
					SFSObject send = new SFSObject();
					send.PutInt("myToolId", _myToolId);
					_System.netWorld.Sendqestion("Blacksmith.strengthen", send, false);
				}
				break;
			case "ZZ":
				ZZManager zz = zz_ui();
				zz.Setequip_info(item, zz.type);
				zz.clear_a_tx();
				if (item.quality < 4)
				{
					SFSObject send_zz = new SFSObject();
					send_zz.PutInt("myToolId", _myToolId);
					send_zz.PutInt("heroId", zz.hero_id);
					_System.netWorld.Sendqestion("Blacksmith.castMetal", send_zz, false);
				}
				break;
		}
		if (transform.FindChild("BB_UI") != null)
			SetBBDate(equiplist);
	}
	#endregion

	#region bag
	public Dictionary<int, CitemInfo> get_equiplist()
	{
		return equiplist;
	}

	public void set_equiplist(Dictionary<int, CitemInfo> _list)
	{
		equiplist = _list;
	}

	public void set_jewellist(Dictionary<int, CitemInfo> _list)
	{
		jewellist = _list;
	}

	public Dictionary<int, CitemInfo> get_numjewellist()
	{
		return numjewellist;
	}

	public void set_numjewellist(Dictionary<int, CitemInfo> _list)
	{
		numjewellist = _list;
	}

	/// <summary>
	/// Compound reply (Blacksmith.confirmCompoundJade): the new gem list replaces the old one, the
	/// compound page starts over from it with the new gem shown, and the result is told.
	/// </summary>
	public void set_newjewel_list(ISFSObject result)
	{
		jewellist = new Dictionary<int, CitemInfo>();
		foreach (CitemInfo item in _System.netWorld.get_order_list(result, "newJadeList").Values)
			jewellist[item.myToolId] = item;
		HCManager hc = hc_ui();
		hc.clear_tx();
		hc.SetBaoshiList(jewellist);
		hc.Set_hecheng_coll(false);
		hc.Show_jewel();
		set_money();
		UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText(result.GetBool("oneKey") ? "hecheng_text_hecheng_success_onekey" : "hecheng_text_hecheng_success"), 1);
		UISystemManager.uiManager.GetLoadWondows("Effect_UI/Effect_hc", 0f, 0f);
	}

	public CitemInfo getitem_equip(int _id)
	{
		CitemInfo item;
		equiplist.TryGetValue(_id, out item);
		return item;
	}

	public CitemInfo getitem_yushi(int _id)
	{
		CitemInfo item;
		jewellist.TryGetValue(_id, out item);
		return item;
	}

	/// <summary>
	/// Slot an item goes to, from its subtype: below 8 weapon (1), 8-9 armour (2), 10 jewellery
	/// (3), 11 second jewellery (4), otherwise 0.
	/// </summary>
	public int get_bb_equip_type(CitemInfo item)
	{
		if (item.subtype < 8)
			return 1;
		if (item.subtype < 10)
			return 2;
		if (item.subtype == 10)
			return 3;
		if (item.subtype == 11)
			return 4;
		return 0;
	}

	/// <summary>
	/// Fills the bag window BB_UI/BB_list/Panel with one "RoleHead_b" card per item: the first card
	/// is the pattern, more are cloned from it, spare ones are removed and the grid lays them out.
	/// Each card's SBFClick carries the item's myToolId and its "equip/equip" sprite shows the item.
	/// </summary>
	public void SetBBDate(Dictionary<int, CitemInfo> _list)
	{
		Transform bb = transform.FindChild("BB_UI");
		if (bb == null)
			return;
		Transform panel = bb.FindChild("BB_list").FindChild("Panel");
		Transform copy = panel.GetChild(0);
		int i = 0;
		foreach (CitemInfo item in _list.Values)
		{
			Transform card = UISystemManager.ListItem(panel, i);
			card.GetComponent<SBFClick>().SetId(item.myToolId);
			UISprite icon = card.FindChild("equip").FindChild("equip").GetComponent<UISprite>();
			icon.spriteName = _System.dateBase.toolinfo[item.toolIndexName].tu_name;
			icon.enabled = true;
			i++;
		}
		if (i == 0)
		{
			copy.GetComponent<SBFClick>().SetId(-1);
			copy.FindChild("equip").FindChild("equip").GetComponent<UISprite>().enabled = false;
		}
		UISystemManager.EndList(panel, i);
		panel.GetComponent<UIGrid>().repositionNow = true;
	}
	#endregion
}
