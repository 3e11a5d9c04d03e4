using UnityEngine;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

/// <summary>
/// Buttons of the jade hall (YST), told apart by GameObject name: the DK, XQ and HC tabs, hero
/// heads (drilling, inlay and divine weapon pages), the hero's four equipment slots, the bag
/// button and bag equipment, the two drill buttons, and the compound page's gems and compound
/// button. Nothing happens unless the jade hall is open.
/// </summary>
public class YSTClick : MonoBehaviour
{
	/// <summary>
	/// Hero id of a head or equipment slot, tool id of a bag item; -1 when nothing is bound.
	/// </summary>
	int id = -1;
	/// <summary>
	/// Equipment the drill buttons work on, set by DKManager.SetHoles.
	/// </summary>
	public int equipid = -1;

	public void SetId(int _id)
	{
		id = _id;
	}

	public void OnClick()
	{
		YSTManager yst = UISystemManager.uiManager.ystUI;
		if (yst == null)
			return;
		switch (transform.name)
		{
			case "DK":
				yst.Click_DK();
				break;
			case "XQ":
				yst.Click_XQ();
				break;
			case "HC":
				yst.Click_HC();
				break;
			case "BB_UI":
				UISystemManager.uiManager.GetLoadUI(yst.name, yst.transform, "BB_UI");
				yst.SendToolList("TOOL_TYPE_EQUIPMENT");
				break;
			case "Baoshi_role":
				if (id == -1)
					return;
				ChooseJewel(yst);
				break;
			case "hecheng":
				Compound();
				break;
			case "RoleHead":
				if (id == -1)
					return;
				ChooseRole(yst);
				break;
			case "weapon":
				EquipInfo(yst, 1);
				break;
			case "fangju":
				EquipInfo(yst, 2);
				break;
			case "jewelry1":
				EquipInfo(yst, 3);
				break;
			case "jewelry2":
				EquipInfo(yst, 4);
				break;
			case "RoleHead_b":
				ChooseBagEquip(yst);
				break;
			case "one_time":
				Drill("once_dk");
				break;
			case "max_time":
				Drill("maxdk");
				break;
			case "black":
			case "_close":
				UISystemManager.uiManager.DestroyResources(transform.parent.gameObject);
				break;
		}
	}

	/// <summary>
	/// The page (DKManager or XQManager) this button sits in, or null.
	/// </summary>
	T InParents<T>() where T : Component
	{
		for (Transform t = transform.parent; t != null; t = t.parent)
		{
			T c = t.GetComponent<T>();
			if (c != null)
				return c;
		}
		return null;
	}

	void ChooseRole(YSTManager yst)
	{
		transform.parent.parent.GetComponent<WJ_head_List>().Set_Head_Choose(transform);
		SBManager sb = InParents<SBManager>();
		if (sb != null)
		{
			sb.GetHeroInfo(id);
			return;
		}
		heroequip eq = yst.get_eqlist()[id];
		DKManager dk = InParents<DKManager>();
		if (dk != null)
		{
			// The same hero again changes nothing.
			if (dk.hero_id == id)
				return;
			dk.hero_id = id;
			dk.clear_choose_tx();
			dk.setequipment(eq);
			dk.choose_eq(eq);
			return;
		}
		XQManager xq = InParents<XQManager>();
		if (xq != null && xq.hero_id != id)
		{
			xq.hero_id = id;
			xq.equip_id = 0;
			xq.clear_choose_tx();
			xq.setequipment(eq);
			xq.choose_eq(eq);
		}
	}

	/// <summary>
	/// One of the hero's four slots: selects it, shows its holes and opens the item tip.
	/// </summary>
	void EquipInfo(YSTManager yst, int type)
	{
		CitemInfo item = yst.get_eqlist()[id].equipments[type];
		if (item == null)
			return;
		DKManager dk = InParents<DKManager>();
		if (dk != null)
		{
			dk.choose_eq_type = type;
			dk.eq_choose(type);
			dk.SetHoles(item, id);
		}
		XQManager xq = InParents<XQManager>();
		if (xq != null)
		{
			xq.choose_eq_type = type;
			xq.eq_choose(type);
			xq.hero_id = id;
			xq.equip_id = item.myToolId;
			xq.set_choose_info(item);
		}
		LoadEquip(yst, item);
	}

	/// <summary>
	/// An item of the bag list, worn by nobody (hero -1), for the open DK_UI or XQ_UI page.
	/// </summary>
	void ChooseBagEquip(YSTManager yst)
	{
		if (id == -1)
			return;
		transform.parent.parent.GetComponent<EquipListChoose>().SetChooseRolePos(transform);
		CitemInfo item = yst.get_have_equip()[id];
		Transform page = yst.transform.FindChild("DK_UI");
		if (page != null)
		{
			DKManager dk = page.GetComponent<DKManager>();
			dk.hero_id = -1;
			dk.SetHoles(item, -1);
		}
		page = yst.transform.FindChild("XQ_UI");
		if (page != null)
		{
			XQManager xq = page.GetComponent<XQManager>();
			xq.hero_id = -1;
			xq.equip_id = item.myToolId;
			xq.set_choose_info(item);
		}
		LoadEquip(yst, item);
	}

	/// <summary>
	/// A gem of the compound list: it is chosen, the compound button keeps its id, its stock
	/// fills the four slots and the server tells what compounding it gives.
	/// </summary>
	void ChooseJewel(YSTManager yst)
	{
		transform.parent.parent.GetComponent<EquipListChoose>().SetChooseRolePos(transform);
		HCManager hc = yst.hc();
		hc.transform.FindChild("hecheng").GetComponent<YSTClick>().SetId(id);
		hc.Setbaoshi_info(yst.getitem_yushi(id));
		SFSObject send = new SFSObject();
		send.PutInt("myToolId", id);
		_System.netWorld.Sendqestion("Jade.compoundJade", send, false);
	}

	/// <summary>
	/// Compounds the chosen gem; nothing is sent while fewer than five are held (canhecheng).
	/// </summary>
	void Compound()
	{
		HCManager hc = transform.parent.GetComponent<HCManager>();
		if (id == -1 || !hc.canhecheng)
			return;
		SFSObject send = new SFSObject();
		send.PutInt("myToolId", id);
		_System.netWorld.Sendqestion("Jade.confirmCompoundJade", send, false);
		hc.canhecheng = false;
	}

	/// <summary>
	/// Drill buttons: the drilling page sends for this button's hero and equipment.
	/// </summary>
	void Drill(string method)
	{
		DKManager dk = InParents<DKManager>();
		if (dk == null || equipid == -1)
			return;
		dk.hero_id = id;
		dk.equip_id = equipid;
		dk.SendMessage(method);
	}

	/// <summary>
	/// Opens the item tip ("windows") under the jade hall, as the blacksmith does.
	/// </summary>
	void LoadEquip(YSTManager yst, CitemInfo item)
	{
		yst.equip_save = item;
		Transform old = yst.transform.FindChild("windows");
		if (old != null)
			UISystemManager.uiManager.DestroyResources(old.gameObject);
		UISystemManager.uiManager.GetLoadWondows("Ground/windows", 0f, 0f);
		UISystemManager.uiManager.transform.FindChild("windows").parent = yst.transform;
	}
}
