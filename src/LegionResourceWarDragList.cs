/*
 * Builds the scrollable list of legion resource war choice items in batches. SetList supplies the
 * data and Start loads the item prefab; whichever of the two runs last triggers the first batch.
 * Each later batch is added when OnDragEndPoint fires, and each call creates at most m_count
 * items, either in list order or in a random order without repeats. Each item's labels and sprites
 * come from its ChooseItem, and the created Transform is written back into that ChooseItem.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LegionResourceWarDragList : MonoBehaviour 
{
	public const string ITEM_PREP = "item_";
	public int m_count = 12; //实际数目12个，放12个
	public bool m_randomSort = false;
	
	private ArrayList m_list;
	/// <summary>
	/// Pool of list indices not yet shown, used only in random mode; each created item removes its
	/// index from it.
	/// </summary>
	List<int> m_randomMap = new List<int>();
	/// <summary>
	/// Next list index to show in ordered mode; it only grows, so each batch continues where the
	/// last one stopped.
	/// </summary>
	private int m_curCount;
	private GameObject m_obj;
	private bool m_inited = false;
	
	void Start () 
	{
		m_obj = Resources.Load("UI/LegionResourceWar/Choose_List_Item") as GameObject;
		m_curCount = 0;
		if (m_list != null)
		{
			CreateItems();
		}
		
		m_inited = true;
	}
	
	public void SetList(ArrayList list)
	{
		m_list = list;
		if (m_randomSort)
		{
			for (int i = 0; i < m_list.Count; i ++)
			{
				m_randomMap.Add(i);
			}
		}
		
		if (m_inited)
		{
			CreateItems();
		}
	}
	
	private void CreateItems()
	{
		if (!m_randomSort)
		{
			// Example: with 30 entries and m_count 12, the first call creates item_0 to item_11,
			// the next item_12 to item_23, and the third only item_24 to item_29.
			for (int i = 0; m_curCount < m_list.Count && i < m_count; i ++)
			{
				CreateChooseItem(m_obj, transform, ITEM_PREP + m_curCount, (LegionResourceWarWaringUI.ChooseItem)m_list[m_curCount]);
				m_curCount ++;
			}
		}
		else
		{
			System.Random rd = new System.Random();
			// Indices are drawn at random from the remaining pool, so each name keeps its entry's
			// list index (item_j) and no entry appears twice.
			for (int i = 0; m_randomMap.Count > 0 && i < m_count; i ++)
			{
				int r = rd.Next(m_randomMap.Count);
				int j = m_randomMap[r];
				CreateChooseItem(m_obj, transform, ITEM_PREP + j, (LegionResourceWarWaringUI.ChooseItem)m_list[j]);
				m_randomMap.RemoveAt(r);
			}
		}
		
		// Asks the UIGrid to lay out the new children on its next update.
		GetComponent<UIGrid>().repositionNow = true;
	}
	
	public void OnDragEndPoint()
	{
		UIDraggablePanel_Armywar ui_armywar = GetComponent<UIDraggablePanel_Armywar>();
		ui_armywar.IsLoading = true;
		CreateItems();
		ui_armywar.IsLoading = false;
	}
	
	private Transform CreateChooseItem(GameObject o,Transform parent,string name,LegionResourceWarWaringUI.ChooseItem info)
	{
		GameObject tmp = Instantiate(o) as GameObject;
		Transform t = tmp.transform;
		tmp.name = name;
		t.parent = parent;
		t.localPosition = o.transform.localPosition;
		t.localScale = o.transform.localScale;
		t.name = name;
		
		t.FindChild("army_name").GetComponent<UILabel>().text = info.arym;
		t.FindChild("country").GetComponent<UISprite>().spriteName = _System.pubElemt.GetRoleCity(info.country);
		t.FindChild("head").FindChild("head").GetComponent<UISprite>().spriteName = _System.pubElemt.GetHeadName(info.head);
		t.FindChild("level").GetComponent<UILabel>().text = info.level.ToString();
		t.FindChild("name").GetComponent<UILabel>().text = info.name;
		t.FindChild("score").GetComponent<UILabel>().text = "[00aeef]" + MutliLanguage.GetText("legion_resource_war_inwar_label_zhangong") + info.score.ToString();
		
		SetItemStatus(t, info.status);
		// Writes the created row back into the data item, so whoever holds that ChooseItem can
		// reach its row.
		info.tranfrom = t;
		return t;
	}
	
	/// <summary>
	/// Maps a status to a background sprite and an optional icon. Unlisted statuses get the white
	/// background with no icon, and the icon is resized to its sprite after every change.
	/// </summary>
	private void SetItemStatus(Transform tran, LegionResourceWarWaringUI.ChooseItemStatus status)
	{
		UISlicedSprite bg = tran.FindChild("bg").GetComponent<UISlicedSprite>();
		UISprite icon = tran.FindChild("head").FindChild("icon").GetComponent<UISprite>();
		switch(status)
		{
		case LegionResourceWarWaringUI.ChooseItemStatus.selected:
			bg.spriteName = "box_gray_0";
			icon.enabled = false;
			break;
		case LegionResourceWarWaringUI.ChooseItemStatus.my_selected:
			bg.spriteName = "box_yellow_0";
			icon.enabled = true;
			icon.spriteName = "yes";
			break;
		case LegionResourceWarWaringUI.ChooseItemStatus.win:
			bg.spriteName = "box_white_0";
			icon.enabled = true;
			icon.spriteName = "win";
			break;
		case LegionResourceWarWaringUI.ChooseItemStatus.turn_empty:
			bg.spriteName = "box_white_0";
			icon.enabled = true;
			icon.spriteName = "empty";
			break;
		case LegionResourceWarWaringUI.ChooseItemStatus.collected:
			bg.spriteName = "box_gray_0";
			icon.enabled = true;
			icon.spriteName = "collect";
			break;
		default:
			bg.spriteName = "box_white_0";
			icon.enabled = false;
			break;
		}
		icon.MakePixelPerfect();
	}
}
