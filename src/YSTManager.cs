using UnityEngine;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

/// <summary>
/// Jade hall (YST) screen: drill holes (DK_UI), jade inlay (XQ_UI), jade compound (HC_UI) and the
/// divine weapon (SB_UI). Keeps the heroes, their equipment and the bag items the pages read, and
/// swaps the pages.
/// </summary>
public class YSTManager : MonoBehaviour
{
	/// <summary>
	/// Item shown by the equipment tip window ("windows").
	/// </summary>
	public CitemInfo equip_save;

	/// <summary>
	/// Cost factor of an inlay, from the hero list reply.
	/// </summary>
	public int xiangqian_param;

	[SerializeField]
	private UILabel assets;
	[SerializeField]
	private UILabel gold;
	[SerializeField]
	private UILabel reputation;
	[SerializeField]
	private UILabel jianghun;

	// Page names in yst_ui_type order.
	static readonly string[] pages = { "DK_UI", "XQ_UI", "HC_UI", "SB_UI" };

	Dictionary<int, CHero> herolist = new Dictionary<int, CHero>();
	Dictionary<int, heroequip> eqlist = new Dictionary<int, heroequip>();
	// Bag equipment, gems by tool id, and gems by list position for the inlay page.
	Dictionary<int, CitemInfo> have_equip = new Dictionary<int, CitemInfo>();
	Dictionary<int, CitemInfo> jewellist = new Dictionary<int, CitemInfo>();
	Dictionary<int, CitemInfo> numjewellist = new Dictionary<int, CitemInfo>();

	void Start()
	{
		set_money();
	}

	#region pages
	T page<T>(yst_ui_type _type) where T : Component
	{
		Transform t = transform.FindChild(pages[(int)_type]);
		return t == null ? null : t.GetComponent<T>();
	}

	public DKManager dk()
	{
		return page<DKManager>(yst_ui_type.dk);
	}

	public XQManager xq()
	{
		return page<XQManager>(yst_ui_type.xq);
	}

	public HCManager hc()
	{
		return page<HCManager>(yst_ui_type.hc);
	}

	public SBManager sb()
	{
		return page<SBManager>(yst_ui_type.sb);
	}

	/// <summary>
	/// The bag window opened over the pages.
	/// </summary>
	public Transform bb()
	{
		return transform.FindChild("BB_UI");
	}

	/// <summary>
	/// Removes the pages except the one named, and the windows over them.
	/// </summary>
	void DeletePages(string _keep)
	{
		for (int i = transform.childCount - 1; i >= 0; i--)
		{
			Transform t = transform.GetChild(i);
			if ((System.Array.IndexOf(pages, t.name) >= 0 && t.name != _keep) || t.name == "BB_UI" || t.name == "windows")
				UISystemManager.uiManager.DestroyResources(t.gameObject);
		}
	}

	/// <summary>
	/// Removes the shown page before a tab loads another one.
	/// </summary>
	public void DeleteObject()
	{
		DeletePages(string.Empty);
	}

	/// <summary>
	/// Removes every other page and loads the wanted one under this screen (UI/YST/ plus its
	/// name) unless it is already shown.
	/// </summary>
	void ShowPage(yst_ui_type _type)
	{
		string name = pages[(int)_type];
		DeletePages(name);
		UISystemManager.uiManager.GetLoadUI(transform.name, transform, name);
	}

	public void Click_DK()
	{
		ShowPage(yst_ui_type.dk);
		if (herolist.Count > 0)
			dk().Set_main();
	}

	public void Click_XQ()
	{
		ShowPage(yst_ui_type.xq);
		SendToolList("TOOL_TYPE_JEWEL");
	}

	public void Click_HC()
	{
		ShowPage(yst_ui_type.hc);
		SendToolList("TOOL_TYPE_JEWEL");
	}

	/// <summary>
	/// Asks for the bag items of one kind; the reply (Jade.getToolList) fills the lists.
	/// </summary>
	public void SendToolList(string _type)
	{
		SFSObject obj = new SFSObject();
		obj.PutUtfString("toolType", _type);
		_System.netWorld.Sendqestion("Jade.getToolList", obj, false);
	}

	/// <summary>
	/// Hero list reply: the shown page starts over from the new lists; with no page shown the
	/// drill page opens.
	/// </summary>
	public void set_ui(ISFSObject _result)
	{
		set_money();
		if (dk() != null)
			dk().Set_main();
		else if (xq() != null)
			xq().SetStart();
		else if (sb() != null)
			sb().SetHeroCount();
		else if (hc() == null)
			Click_DK();
	}

	public void set_money()
	{
		CMainData md = _System.gamedate.GetMainDate();
		_System.gamedate.SetMoney(assets, md.assets);
		_System.gamedate.SetMoney(gold, md.gold);
		_System.gamedate.SetMoney(reputation, md.reputation);
		_System.gamedate.SetMoney(jianghun, md.jianghun);
	}
	#endregion

	#region lists
	public Dictionary<int, CHero> get_herolist()
	{
		return herolist;
	}

	public void set_herolist(Dictionary<int, CHero> _list)
	{
		herolist = _list;
	}

	public Dictionary<int, heroequip> get_eqlist()
	{
		return eqlist;
	}

	public void set_eqlist(Dictionary<int, heroequip> _list)
	{
		eqlist = _list;
	}

	public Dictionary<int, CitemInfo> get_have_equip()
	{
		return have_equip;
	}

	/// <summary>
	/// Keeps the bag equipment and redraws the bag window when it is open: one "RoleHead_b" card
	/// per item, cloned from the first and laid out by the panel's grid.
	/// </summary>
	public void set_have_equip(Dictionary<int, CitemInfo> _list)
	{
		have_equip = _list;
		Transform bag = bb();
		if (bag == null)
			return;
		Transform panel = bag.FindChild("BB_list").FindChild("Panel");
		Transform copy = panel.GetChild(0);
		int i = 0;
		foreach (CitemInfo item in _list.Values)
		{
			Transform card = UISystemManager.ListItem(panel, i);
			YSTClick click = card.GetComponent<YSTClick>();
			click.SetId(item.myToolId);
			click.equipid = item.myToolId;
			UISprite icon = card.FindChild("equip").FindChild("equip").GetComponent<UISprite>();
			icon.spriteName = yushi_subtype(item.toolIndexName);
			icon.enabled = true;
			i++;
		}
		if (i == 0)
		{
			copy.GetComponent<YSTClick>().SetId(-1);
			copy.FindChild("equip").FindChild("equip").GetComponent<UISprite>().enabled = false;
		}
		UISystemManager.EndList(panel, i);
		panel.GetComponent<UIGrid>().repositionNow = true;
	}

	public void set_jewellist(Dictionary<int, CitemInfo> _list)
	{
		jewellist = _list;
	}

	/// <summary>
	/// Gem of the compound list by its myToolId (the list's keys are not always tool ids).
	/// </summary>
	public CitemInfo getitem_yushi(int _id)
	{
		foreach (CitemInfo item in jewellist.Values)
			if (item.myToolId == _id)
				return item;
		return null;
	}

	public Dictionary<int, CitemInfo> get_numjewellist()
	{
		return numjewellist;
	}

	public void set_numjewellist(Dictionary<int, CitemInfo> _list)
	{
		numjewellist = _list;
	}
	#endregion

	#region text helpers
	/// <summary>
	/// Sprite of a tool, from the local tool table.
	/// </summary>
	public string yushi_subtype(string _toolIndexName)
	{
		return _System.dateBase.toolinfo[_toolIndexName].tu_name;
	}

	/// <summary>
	/// Colours a description from its first '+' to the end, e.g. "Attack+20" gives
	/// "Attack[00aeef]+20[-]"; text without '+' stays as it is.
	/// </summary>
	public string sub_plus(string des)
	{
		if (string.IsNullOrEmpty(des))
			return string.Empty;
		int index = des.IndexOf("+");
		if (index < 0)
			return des;
		return des.Insert(index, "[00aeef]") + "[-]";
	}
	#endregion
}
