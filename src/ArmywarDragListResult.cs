/*
 * Builds the war record list. Each RecordItem becomes one row that holds a left unit and, when
 * present, a right unit with a vs marker. Rows are made m_count at a time starting from
 * m_curCount. Start and SetList follow the same order rule as ArmywarDragList: whichever runs
 * second creates the first batch, after both prefabs are loaded. OnDragEndPoint adds the next
 * batch.
 */
using UnityEngine;
using System.Collections;

public class ArmywarDragListResult : MonoBehaviour
{
	public const string ITEM_PREP = "item_";
	public int m_count = 12;
	/// <summary>
	/// Entries must be ArmywarWaringUI.RecordItem; the cast in CreateItems throws on any other
	/// type.
	/// </summary>
	private System.Collections.ArrayList m_list;
	private int m_curCount;
	private GameObject m_obj;
	private GameObject m_row;
	private bool m_inited = false;
	
	void Start()
	{
		m_obj = Resources.Load ("UI/Armywar/War_Record_Item_Unit") as GameObject;
		m_row = Resources.Load ("UI/Armywar/War_Record_Item") as GameObject;
		m_curCount = 0;
		if (m_list != null){
			CreateItems ();
		}
		m_inited = true;
		
	}
	
	public void SetList(System.Collections.ArrayList list)
	{
		m_list = list;

		if (m_inited){
			CreateItems ();
		}
	}
	
	private void CreateItems()
	{
			// m_curCount advances in the loop header together with i, so with 5 records the first
			// call makes item_0 to item_4 and later calls add nothing but still ask the grid to
			// reposition.
			for (int i=0; m_curCount<m_list.Count && i<m_count;i++,m_curCount++){
					ArmywarWaringUI.RecordItem info = (ArmywarWaringUI.RecordItem)m_list[m_curCount];
					
					GameObject go = Instantiate (m_row) as GameObject;
					Transform trans = go.transform;

					trans.parent = transform;
					trans.localPosition = m_row.transform.localPosition;
					trans.localScale = m_row.transform.localScale;
					go.name = "item_" + m_curCount;
					trans.name =  "item_" + m_curCount;

					
					// A missing left unit leaves that side empty; the left unit is placed at x 0
					// within the row, overriding the position copied from the prefab.
					if (info.left != null){
							Transform It_Left = CreateChooseItem (m_obj, trans, "left", (ArmywarWaringUI.ChooseItem)info.left);
							It_Left.localPosition = new Vector3 (0, 0, 0);
							}

					// The right unit goes to x 400, and the vs sprite shows only when a right
					// opponent exists.
					if (info.right != null){
							Transform It_Right = CreateChooseItem (m_obj, trans, "right", (ArmywarWaringUI.ChooseItem)info.right);
							It_Right.localPosition = new Vector3 (400, 0, 0);
							trans.FindChild("vs").GetComponent<UISprite>().enabled = true;
					}
					else
					{
						trans.FindChild("vs").GetComponent<UISprite>().enabled = false;
					}
					
			}
			transform.GetComponent<UIGrid>().repositionNow = true;
	}
	
	public void OnDragEndPoint()
	{
			UIDraggablePanel_Armywar panel = GetComponent<UIDraggablePanel_Armywar>();
			panel.IsLoading = true;
			CreateItems();
			panel.IsLoading = false;
	}
	
	/// <summary>
	/// Same cloning and filling as ArmywarDragList.CreateChooseItem; the caller then overrides the
	/// local position.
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
	/// Same status-to-sprite mapping as ArmywarDragList.SetItemStatus.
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
