/*
 * Fills an NGUI bag grid with item slots from a dictionary of item records, and moves a highlight
 * sprite onto a picked slot. Start saves the panel's local position and clip range, so each
 * Set_bg_list call can scroll the list back to where it began. Up to eight items use the fixed
 * slots. Above eight, the grid is grown or trimmed to a multiple of four, using clones of
 * copy_amt. The new_list flag marks the first fill, which skips the clearing steps.
 */
using UnityEngine;
using System.Collections.Generic;

public class WJ_Bag_List_Manager : MonoBehaviour {

	public UISprite bag_choose;

	[SerializeField] Transform list_panel;
	[SerializeField] Transform copy_amt;

	/// <summary>
	/// True until the first Set_bg_list call. That call skips clearing leftover slots for a small
	/// list, or resetting copy_amt for a large one.
	/// </summary>
	bool new_list;
	Vector3 list_pos;
	Vector4 panel_pos;

	void Start()
	{
		new_list=true;
		list_pos=transform.localPosition;
		panel_pos=transform.GetComponent<UIPanel>().clipRange;
	}



	public void Set_bg_list(Dictionary<int,CitemInfo> _list)
	{



		int nums=_list.Count;
		// Hides the highlight and stops its scale tween, so no old selection survives a refill.
		// Set_Bag_Choose turns both back on.
		bag_choose.transform.localPosition=new Vector3(0,0,0);
		bag_choose.enabled=false;
		TweenScale ts=bag_choose.transform.GetComponent<TweenScale>();
		ts.enabled=false;
		transform.localPosition=list_pos;
		transform.GetComponent<UIPanel>().clipRange=panel_pos;
		// Up to eight items fit the fixed slots. Each item takes child i in dictionary order, gets
		// its myToolId as click id, and gets its sprite from toolinfo by toolIndexName.
		if(nums<9)
		{

			int panel_count=list_panel.GetChildCount();
			int i=0;

			foreach(CitemInfo _item in _list.Values)
			{

				Transform temp=list_panel.GetChild(i);
				UISprite _sprite=temp.FindChild("equip").FindChild("equip").GetComponent<UISprite>();
				GDClick _id=temp.GetComponent<GDClick>();
				_id.SetId(_item.myToolId);
				Tools _tools_info=_System.dateBase.toolinfo[_item.toolIndexName];
				_sprite.spriteName=_tools_info.tu_name;
				_sprite.enabled=true;


				i++;
			}
			if(new_list)
			{

				new_list=false;
				return;
			}
			// Slots after the last item get id -1 and a hidden sprite. With 5 items, slots 5 to 7
			// are cleared.
			for(;i<8;i++)
			{
				Transform temp=list_panel.GetChild(i);
				UISprite _sprite=temp.FindChild("equip").FindChild("equip").GetComponent<UISprite>();
				GDClick _id=temp.GetComponent<GDClick>();
				_id.SetId(-1);
				_sprite.enabled=false;
			}
			if(panel_count==8)
			{
				return;
			}
			// Children past index 7, left over from an earlier large list, are destroyed starting
			// from the end.
			i=panel_count-1;
			for(;i>7;i--)
			{
				Destroy(list_panel.GetChild(i).gameObject);
			}


		}
		else
		{

			if(!new_list)
			Reset_copy();
			else
			new_list=false;
			int panel_count=list_panel.GetChildCount();


			// Rounds the slot count up to a multiple of four. With 10 items, 4-2=2 gives nums 12.
			// With 12 items the term is 4, which fails the test and leaves 12.
			if(4-(nums%4)<4)

			nums=(4-(nums%4))+nums;
			int i=0;
			int count=0;


			if(panel_count>nums)
			{

				i=panel_count-1;
				for(;i>nums-1;i--)
				{

					Destroy(list_panel.GetChild(i).gameObject);
				}


			}
			else if(panel_count<nums)
			{
				int cha=nums-panel_count;
				i=0;
				for(;i<cha;i++)
				{

					// Clones copy copy_amt as it is at this moment. On every call after the first,
					// Reset_copy has already hidden its sprite and set its id to -1.
					GameObject view=Instantiate(copy_amt.gameObject) as GameObject;
					view.layer=8;
					view.transform.parent=list_panel;
					view.transform.localScale=copy_amt.localScale;
					view.transform.localPosition=copy_amt.localPosition;
					view.transform.name=copy_amt.name;
					
				}

			}

			i=0;
			foreach(CitemInfo _item in _list.Values)
			{

				Transform temp=list_panel.GetChild(i);
				UISprite _sprite=temp.FindChild("equip").FindChild("equip").GetComponent<UISprite>();
				GDClick _id=temp.GetComponent<GDClick>();
				_id.SetId(_item.myToolId);
				Tools _tools_info=_System.dateBase.toolinfo[_item.toolIndexName];
				_sprite.spriteName=_tools_info.tu_name;
				_sprite.enabled=true;
				
				
				i++;
			}

			
			// panel_count is the count taken before trimming or cloning, so this loop only clears
			// old slots beyond the items.
			for(;i<panel_count;i++)
			{

				Transform temp=list_panel.GetChild(i);
				UISprite _sprite=temp.FindChild("equip").FindChild("equip").GetComponent<UISprite>();
				_sprite.enabled=false;
				GDClick _id=temp.GetComponent<GDClick>();
				_id.SetId(-1);
				
			}
			list_panel.GetComponent<UIGrid>().Reposition();

		}




	}




	public void Set_Bag_Choose(Vector3 pos)
	{

		// The caller's z is replaced with -10; only x and y are kept.
		pos=new Vector3(pos.x,pos.y,-10);
		bag_choose.transform.localPosition=pos;
		bag_choose.enabled=true;
		TweenScale ts=bag_choose.transform.GetComponent<TweenScale>();
		ts.enabled=true;
	}


	/// <summary>
	/// Blanks the template, so clones made by Set_bg_list start with no sprite and id -1.
	/// </summary>
	void Reset_copy()

	{

		UISprite _sprite=copy_amt.FindChild("equip").FindChild("equip").GetComponent<UISprite>();
		_sprite.enabled=false;
		GDClick _id=copy_amt.GetComponent<GDClick>();
		_id.SetId(-1);
	}


	/// <summary>
	/// Keeps the first eight slots with their sprites hidden and destroys the rest. The result is
	/// always true.
	/// </summary>
	public bool Reset_List()
	{

		int panel_count=list_panel.GetChildCount();
		for(int i=0;i<panel_count;i++)
		{
			
			
			Transform temp=list_panel.GetChild(i);
			if(i<8)
			{
				UISprite _sprite=temp.FindChild("equip").FindChild("equip").GetComponent<UISprite>();
				_sprite.enabled=false;
				
			}
			else
			{
				Destroy(temp.gameObject);
				
			}
		}

		return true;

	}





}
