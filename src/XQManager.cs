using UnityEngine;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

/// <summary>
/// Jade inlay page (XQ_UI), shown under the jade hall (YST) or the blacksmith (SBF). The hero's
/// four slots (1 weapon, 2 armour, 3 and 4 jewellery), the chosen item's holes ("baoshi" slots
/// with yushi_click) and a page of four gems from the bag ("yushi1".."yushi4").
/// </summary>
public class XQManager : MonoBehaviour
{
	/// <summary>
	/// Index of the first gem on the shown bag page; pages move by four.
	/// </summary>
	public int yushi_info_count = 0;
	public int hero_id = -1;
	public int equip_id = 0;
	/// <summary>
	/// Chosen slot, 1 to 4; 0 when none.
	/// </summary>
	public int choose_eq_type = 0;
	/// <summary>
	/// Last request sent from the page: 1 mount, 2 removal.
	/// </summary>
	public int warm_type = 0;

	public UISprite weapon;
	public UISprite fangju;
	public UISprite jewelry1;
	public UISprite jewelry2;
	/// <summary>
	/// Hole slots in hole order; each one's yushi_click.numid is its hole index.
	/// </summary>
	[SerializeField]
	private yushi_click[] holes;
	/// <summary>
	/// The four bag slots, yushi1 to yushi4.
	/// </summary>
	[SerializeField]
	private Transform[] yushi;

	/// <summary>
	/// Start, not Awake: the page is put under its screen only after it is made.
	/// </summary>
	void Start()
	{
		if (get_herolist().Count == 0)
			return;
		SetStart();
	}

	#region data of the screen this page sits in
	Dictionary<int, CHero> get_herolist()
	{
		YSTManager yst = transform.parent.GetComponent<YSTManager>();
		if (yst != null)
			return yst.get_herolist();
		return transform.parent.GetComponent<SBFManager>().get_hero_list();
	}

	heroequip get_heroequip(int _id)
	{
		YSTManager yst = transform.parent.GetComponent<YSTManager>();
		if (yst != null)
		{
			heroequip eq;
			yst.get_eqlist().TryGetValue(_id, out eq);
			return eq;
		}
		return transform.parent.GetComponent<SBFManager>().getchoosec_heroequip(_id);
	}

	Dictionary<int, CitemInfo> get_jewels()
	{
		YSTManager yst = transform.parent.GetComponent<YSTManager>();
		if (yst != null)
			return yst.get_numjewellist();
		return transform.parent.GetComponent<SBFManager>().get_numjewellist();
	}
	#endregion

	/// <summary>
	/// Shows the hero list with hero 0 (the player) chosen and its first filled slot selected.
	/// </summary>
	public void SetStart()
	{
		Transform list = transform.FindChild("general_list");
		WJ_head_List heads = list.GetComponent<WJ_head_List>();
		heads.Set_head_List(get_herolist());
		hero_id = 0;
		equip_id = 0;
		clear_choose_tx();
		heroequip eq = get_heroequip(hero_id);
		setequipment(eq);
		choose_eq(eq);
		heads.Set_Head_Choose(list.FindChild("Panel").GetChild(0));
	}

	/// <summary>
	/// Shows the four slots of the hero; empty slots lose their icon and collider. The click
	/// handlers of the filled slots get the hero id.
	/// </summary>
	public void setequipment(heroequip eq)
	{
		UISprite[] slots = { null, weapon, fangju, jewelry1, jewelry2 };
		for (int i = 1; i < 5; i++)
		{
			UISprite slot = slots[i];
			CitemInfo item = eq.equipments[i];
			slot.enabled = item != null;
			slot.transform.collider.enabled = item != null;
			if (item == null)
				continue;
			slot.spriteName = _System.dateBase.toolinfo[item.toolIndexName].tu_name;
			SBFClick sbf = slot.GetComponent<SBFClick>();
			if (sbf != null)
				sbf.SetId(hero_id);
			YSTClick yst = slot.GetComponent<YSTClick>();
			if (yst != null)
				yst.SetId(hero_id);
		}
	}

	/// <summary>
	/// Selects the first filled slot and shows its holes; nothing changes when all four are empty.
	/// </summary>
	public void choose_eq(heroequip h)
	{
		for (int type = 1; type < 5; type++)
		{
			if (h.equipments[type] != null)
			{
				choose_eq_type = type;
				equip_id = h.equipments[type].myToolId;
				eq_choose(type);
				set_choose_info(h.equipments[type]);
				return;
			}
		}
	}

	/// <summary>
	/// Lights the "Choose" frame next to the slot of the given type only.
	/// </summary>
	public void eq_choose(int type)
	{
		UISprite[] slots = { null, weapon, fangju, jewelry1, jewelry2 };
		for (int i = 1; i < 5; i++)
			slots[i].transform.parent.FindChild("Choose").GetComponent<UISprite>().enabled = i == type;
	}

	public void clear_choose_tx()
	{
		eq_choose(0);
	}

	/// <summary>
	/// Shows the holes of the chosen item: a drilled hole shows its gem, an empty drilled hole is
	/// a drop target, and holes past holeCount are closed.
	/// </summary>
	public void set_choose_info(CitemInfo equip)
	{
		for (int i = 0; i < holes.Length; i++)
		{
			yushi_click hole = holes[i];
			hole.numid = i;
			UISprite tx = hole.transform.FindChild("tx").GetComponent<UISprite>();
			CitemInfo gem = null;
			if (equip != null && equip.holes != null && i < equip.holes.Length)
				gem = equip.holes[i];
			bool open = equip != null && i < equip.holeCount;
			hole.GetComponent<BoxCollider>().enabled = open;
			tx.enabled = open && gem != null;
			if (tx.enabled)
				tx.spriteName = _System.dateBase.toolinfo[gem.toolIndexName].tu_name;
		}
	}

	/// <summary>
	/// Shows four gems of the bag list from index _count. A start at the end of the list steps
	/// back one page, so the last page stays shown after its last gem is used.
	/// </summary>
	public void Set_yushi_info(int _count)
	{
		Dictionary<int, CitemInfo> list = get_jewels();
		if (list.Count == _count && _count > 0)
			_count -= 4;
		if (_count < 0)
			_count = 0;
		yushi_info_count = _count;
		for (int i = 0; i < yushi.Length; i++)
		{
			UISprite icon = yushi[i].FindChild("tx").GetComponent<UISprite>();
			UILabel name = yushi[i].FindChild("name").GetComponent<UILabel>();
			UILabel num = yushi[i].FindChild("Panel").FindChild("num").GetComponent<UILabel>();
			CitemInfo tool;
			if (list.TryGetValue(_count + i, out tool))
			{
				icon.spriteName = _System.dateBase.toolinfo[tool.toolIndexName].tu_name;
				icon.enabled = true;
				name.text = tool.name;
				num.text = tool.count.ToString();
			}
			else
			{
				icon.enabled = false;
				name.text = string.Empty;
				num.text = string.Empty;
			}
		}
	}

	/// <summary>
	/// The blacksmith's mount reply (Blacksmith.mountJade): the bag's gems and the hero's equipment
	/// come back new; the page shows them on the same gem page and item, then tells the result.
	/// </summary>
	public void set_warm(ISFSObject result)
	{
		SBFManager sbf = transform.parent.GetComponent<SBFManager>();
		sbf.set_numjewellist(_System.netWorld.get_order_list(result, "newJadeList"));
		Set_yushi_info(yushi_info_count);
		sbf.set_money();
		_System.netWorld.get_new_hero(result.GetSFSObject("newHeroInfo"));
		set_warm(result.GetInt("changeHole"));
		set_choose_info(get_heroequip(hero_id).equipments[choose_eq_type]);
	}

	/// <summary>
	/// Tells how the last mount or removal on hole _hole went; a negative hole means nothing
	/// changed.
	/// </summary>
	public void set_warm(int _hole)
	{
		if (_hole < 0)
		{
			UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("xiangqian_text_failed"), 2);
			return;
		}
		if (warm_type == 2)
			UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("xiangqian_text_remove_success"), 1);
		else
			UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("xiangqian_text_xiangqian_success"), 1);
	}
}
