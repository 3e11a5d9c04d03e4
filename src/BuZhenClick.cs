using UnityEngine;

/// <summary>
/// A hero on the formation page: an item of the hero list (ListType genera) or one of the nine
/// formation slots "1".."9" (ListType buzhen, RoleId -1 when empty). A tap shows the hero's
/// details; dragging places heroes: list to slot puts a hero in (or replaces the one there), slot
/// to slot moves or swaps, slot to list takes the hero out.
/// </summary>
public class BuZhenClick : MonoBehaviour
{
	public int RoleId = -1;
	/// <summary>
	/// Head sprite name of the hero shown here, "-1" when empty.
	/// </summary>
	public string Tex = "-1";

	private BuZhenManager.ListType listType = BuZhenManager.ListType.buzhen;

	public void SetListType(BuZhenManager.ListType type)
	{
		listType = type;
	}

	BuZhenManager Manager
	{
		get { return UISystemManager.uiManager.gdUI.get_buzhen(); }
	}

	Buzhen_List Slots
	{
		get { return Manager.GetChild(Manager.buzhen_generalList).GetComponent<Buzhen_List>(); }
	}

	int SlotIndex
	{
		get { return System.Convert.ToInt32(transform.name) - 1; }
	}

	DragTextrue Drag
	{
		get { return Manager.drop_tran == null ? null : Manager.drop_tran.GetComponent<DragTextrue>(); }
	}

	void OnClick()
	{
		if (RoleId != -1)
			Manager.SetChoosePos(RoleId.ToString());
	}

	/// <summary>
	/// A press on a hero shows its head under the finger until the release.
	/// </summary>
	void OnPress(bool isPressed)
	{
		if (Drag == null)
			return;
		if (!isPressed || RoleId == -1)
		{
			Drag.SetAtlas();
			return;
		}
		// A slot shows its hero as its first child, a list item in its "head" child.
		UISprite icon = listType == BuZhenManager.ListType.genera ? transform.FindChild("head").GetComponent<UISprite>() : transform.GetChild(0).GetComponent<UISprite>();
		Drag.SetAtlas(transform, icon.atlas, icon.spriteName);
	}

	/// <summary>
	/// NGUI's drop: drag is the object the finger brought here.
	/// </summary>
	void OnDrop(GameObject drag)
	{
		BuZhenClick from = drag == null ? null : drag.GetComponent<BuZhenClick>();
		if (from == null || from == this || from.RoleId == -1)
			return;
		Buzhen_List slots = Slots;
		if (listType == BuZhenManager.ListType.genera)
		{
			if (from.listType == BuZhenManager.ListType.buzhen)
				from.TakeOut(slots);
		}
		else
		{
			// A hero from the list that is already placed moves from its slot.
			if (from.listType == BuZhenManager.ListType.genera)
			{
				BuZhenClick placed = FindSlot(slots, from.RoleId);
				if (placed == this)
					return;
				if (placed != null)
					from = placed;
			}
			if (from.listType == BuZhenManager.ListType.buzhen)
			{
				if (RoleId == -1)
				{
					slots.SetBuZhenList(from.SlotIndex, from.RoleId, SlotIndex);
				}
				else
				{
					slots.TwoReplaceList(RoleId, from.SlotIndex, from.RoleId, SlotIndex);
					slots.Set_num_show();
				}
			}
			else if (RoleId == -1)
			{
				if (slots.GetIsFull())
					return;
				slots.SetBuZhenList(from.RoleId, SlotIndex);
				slots.Set_num_show();
			}
			else
			{
				slots.ReplaceList(from.RoleId, SlotIndex);
				slots.Set_num_show();
			}
		}
		RefreshInWar(slots);
		Manager.get_speed();
	}

	/// <summary>
	/// Empties this slot.
	/// </summary>
	void TakeOut(Buzhen_List slots)
	{
		UISystemManager.uiManager.DestroyResources(transform.GetChild(0).gameObject);
		RoleId = -1;
		Tex = "-1";
		slots.Set_num_show();
	}

	static BuZhenClick FindSlot(Buzhen_List slots, int roleId)
	{
		for (int i = 1; i <= 9; i++)
		{
			BuZhenClick slot = slots.transform.FindChild(i.ToString()).GetComponent<BuZhenClick>();
			if (slot.RoleId == roleId)
				return slot;
		}
		return null;
	}

	/// <summary>
	/// Marks the list heroes that are in the formation.
	/// </summary>
	void RefreshInWar(Buzhen_List slots)
	{
		Transform list = Manager.GetChild(Manager.general_list);
		for (int i = 0; i < list.childCount; i++)
		{
			Transform item = list.GetChild(i);
			BuZhenClick hero = item.GetComponent<BuZhenClick>();
			item.FindChild("inwar").GetComponent<UISprite>().enabled = FindSlot(slots, hero.RoleId) != null;
		}
	}
}
