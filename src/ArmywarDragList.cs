/*
 * Fills a scrollable NGUI grid with ArmywarWaringUI.ChooseItem entries from an ArrayList, m_count
 * at a time, in list order or, with m_randomSort, in random order. Start loads the prefab and
 * SetList supplies the data; whichever runs second creates the first batch, so items are never
 * built before the prefab exists. Each drag to the end point adds the next batch.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ArmywarDragList : MonoBehaviour
{
	public const string ITEM_PREP = "item_";
	public int m_count = 12;
	public bool m_randomSort = false;
	private System.Collections.ArrayList m_list;
	/// <summary>
	/// Indexes of entries not yet shown in random mode; each is drawn once and then removed.
	/// </summary>
	private List<int> m_randomMap = new List<int>();
	private int m_curCount;
	private GameObject m_obj;
	private bool m_inited = false;
	
	void Start()
	{
		m_obj = Resources.Load ("UI/Armywar/Choose_List_Item") as GameObject;
		m_curCount = 0;
		if (m_list != null){
			CreateItems ();
		}
		m_inited = true;

	}
	
	public void SetList(System.Collections.ArrayList list)
	{
		m_list = list;
		if (m_randomSort) {
			for(int i=0;i<m_list.Count;i++){
				m_randomMap.Add(i);
			}
		}

		if (m_inited){
			CreateItems ();
		}
	}
	
	private void CreateItems()
	{
		if (!m_randomSort) {
				// m_curCount carries over between batches: with 30 entries and m_count 12,
				// successive calls create 12, 12, 6, then nothing.
				for (int i=0; m_curCount<m_list.Count && i<m_count;i++){
							CreateChooseItem (m_obj, transform, ITEM_PREP + m_curCount, (ArmywarWaringUI.ChooseItem)m_list[m_curCount]);
							m_curCount++;
		
				}
		}else{
				System.Random rd = new System.Random ();
				for (int i=0;m_randomMap.Count>0&&i<m_count;i++){
					// A uniform draw from the remaining indexes; the item keeps its original index
					// in its name, so item_7 may appear before item_2.
					int index = rd.Next (m_randomMap.Count);
					int mapkey = m_randomMap[index];
					CreateChooseItem(m_obj, transform, ITEM_PREP+mapkey, (ArmywarWaringUI.ChooseItem)m_list[mapkey]);
					m_randomMap.RemoveAt(index);
				}
		}
		transform.GetComponent<UIGrid>().repositionNow = true;
	}
	
	/// <summary>
	/// IsLoading is true only while the batch is being built.
	/// </summary>
	public void OnDragEndPoint()
	{
		UIDraggablePanel_Armywar panel = GetComponent<UIDraggablePanel_Armywar>();
		panel.IsLoading = true;
		CreateItems();
		panel.IsLoading = false;
	}
	
	/// <summary>
	/// The clone is reparented and then given the prefab's local position and scale; the created
	/// transform is also recorded in info.tranfrom.
	/// </summary>
	private Transform CreateChooseItem(GameObject o, Transform parent, string name, ArmywarWaringUI.ChooseItem info)
	{
		GameObject go = Instantiate (o) as GameObject;
		Transform trans = go.transform;
		go.name = name;
		trans.parent = parent;
		trans.localPosition = o.transform.localPosition;
		trans.localScale = o.transform.localScale;
		trans.name = name;
		
		trans.FindChild ("army_name").GetComponent<UILabel> ().text = info.arym;
		trans.FindChild ("country").GetComponent<UISprite> ().spriteName = _System.pubElemt.GetRoleCity (info.country);
		trans.FindChild ("head").FindChild ("head").GetComponent<UISprite> ().spriteName = _System.pubElemt.GetHeadName (info.head);

		trans.FindChild ("level").GetComponent<UILabel> ().text = info.level.ToString();
		trans.FindChild ("name").GetComponent<UILabel> ().text = info.name;

		SetItemStatus (trans, info.status);

		info.tranfrom = trans;

		return trans;
	}

	/// <summary>
	/// selected gives a gray box with no icon, my_selected a yellow box with the yes icon, win and
	/// turn_empty a white box with their own icon, and any other status a white box alone.
	/// </summary>
	private void SetItemStatus(Transform tran, ArmywarWaringUI.ChooseItemStatus status)
	{
		UISlicedSprite bg = tran.FindChild ("bg").GetComponent<UISlicedSprite>();
		UISprite Sprite_status = tran.FindChild ("head").FindChild ("icon").GetComponent<UISprite> ();

		switch (status) {
				case ArmywarWaringUI.ChooseItemStatus.selected:
						bg.spriteName = "box_gray_0";
						Sprite_status.enabled = false;
						break;
				case ArmywarWaringUI.ChooseItemStatus.my_selected:
						bg.spriteName = "box_yellow_0";
						Sprite_status.enabled = true;
						Sprite_status.spriteName = "yes";
						break;
				case ArmywarWaringUI.ChooseItemStatus.win:
						bg.spriteName = "box_white_0";
						Sprite_status.enabled = true;
						Sprite_status.spriteName = "win";
						break;
				case ArmywarWaringUI.ChooseItemStatus.turn_empty:
						bg.spriteName = "box_white_0";
						Sprite_status.enabled = true;
						Sprite_status.spriteName = "empty";
						break;
				default:
							bg.spriteName = "box_white_0";
							Sprite_status.enabled = false;
							break;
				}
	}

}
