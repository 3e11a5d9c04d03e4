/*
 * Shows hero cards in an NGUI grid and tracks which card is highlighted. Start finds the child
 * named Panel and keeps its first card as the template for clones. Set_head_List writes each hero
 * into card i in dictionary order, and clones extra cards first when there are six or more heroes.
 * Set_Head_Choose moves the highlight background from the old choice to the new one. Reset_List
 * blanks the first card, rebuilds the grid from it and clears the choice. All card parts are found
 * by fixed child names.
 */
using UnityEngine;
using System.Collections.Generic;

public class WJ_head_List : MonoBehaviour {

	public Transform list_panel;
	public Transform copy;
	/// <summary>
	/// The card whose Background shows head_choose1; null when nothing is picked.
	/// </summary>
	public Transform choose;
	// Use this for initialization
	void Start () {
		list_panel=transform.FindChild("Panel");
		copy=list_panel.GetChild(0);
	}

	public void Set_head_List(Dictionary<int,CHero> _list)
	{

		int nums=_list.Count;
		// An empty dictionary leaves every card as it is.
		if(nums==0)
		{

			return;
		}
		// Name colour prefixes, indexed by hero quality minus one.
		string[] colors=_System.Instance.GetComponent<PublicElement>().GetCol();

		// With up to five heroes, the existing cards are filled and no cards are added.
		if(nums<6)
		{
			int i=0;
			foreach(CHero _item in _list.Values)
			{

				Transform temp=list_panel.GetChild(i);
				UISprite _head=temp.FindChild("head").FindChild("head").GetComponent<UISprite>();
				UISprite _inwar=temp.FindChild("inwar").GetComponent<UISprite>();
				UISprite _no_man=temp.FindChild("no_man").GetComponent<UISprite>();
				UILabel _level=temp.FindChild("level").GetComponent<UILabel>();
				UILabel _name=temp.FindChild("name").GetComponent<UILabel>();
				UISprite _xian=temp.FindChild("xian").GetComponent<UISprite>();
				YSTClick _yst=temp.GetComponent<YSTClick>();
				// A card may carry any of the four click handlers, and each one present gets the
				// hero id.
				if(_yst!=null)
				{

					_yst.SetId(_item.id);
				}
				GDClick _gdclick=temp.GetComponent<GDClick>();
				if(_gdclick!=null)
				{

					_gdclick.SetId(_item.id);
				}
				DJTClick _djtclick=temp.GetComponent<DJTClick>();
				if(_djtclick!=null)
				{
					
					_djtclick.SetId(_item.id);
				}
				SBFClick _sbfclick=temp.GetComponent<SBFClick>();
				if(_sbfclick!=null)
				{
					
					_sbfclick.SetId(_item.id);
				}


                _head.spriteName = _item.head;
				_head.enabled=true;
				// The in-war mark is only switched on here; Reset_List is where it is switched
				// off.
				if(_item.inWar==true)
				{

					_inwar.enabled=true;
				}
				_no_man.enabled=false;
				_xian.enabled=true;
				_level.text="Lv"+_item.level.ToString();
				_level.enabled=true;
				// Quality 1 picks colors[0], and the colour string is put in front of the name
				// text.
				string col=colors[_item.quality-1];
				// Hero id 0 is the player's own hero. Its name comes from the localized
				// hero_name_own text, and its head comes from the main avatar id, replacing the
				// head set above.
				if(_item.id==0)
				{

					_name.text=col+MutliLanguage.GetText("hero_name_own");
                    _head.spriteName = _System.pubElemt.GetHeadName(_System.gamedate.GetMainDate().avataId);
				}
				else
				{
					_name.text= col+_item.name;
				}
				_name.enabled=true;
				i++;
			}
		}
		else
		{

			// Adds nums-5 clones on top of the cards already present, so 8 heroes add 3. Clones
			// copy the first card with whatever it shows right now, and start at y -500 until
			// Reposition lays them out.
			int s_NUM=nums-5;
			int temp_num=0;
			Vector3 pos=new Vector3(0,-500,0);
			for(;temp_num<s_NUM;temp_num++)
			{
				
				GameObject view=Instantiate(copy.gameObject) as GameObject;
				view.layer=8;
				view.transform.parent=list_panel;
				view.transform.localScale=copy.localScale;
				view.transform.localPosition=pos;
				view.transform.name=copy.name;
				
			}
			list_panel.GetComponent<UIGrid>().Reposition();

			int i=0;
			// Same per-card fill as the small-list branch, run after the grid has grown and been
			// repositioned.
			foreach(CHero _item in _list.Values)
			{

				Transform temp=list_panel.GetChild(i);
				UISprite _head=temp.FindChild("head").FindChild("head").GetComponent<UISprite>();
				UISprite _inwar=temp.FindChild("inwar").GetComponent<UISprite>();
				UISprite _no_man=temp.FindChild("no_man").GetComponent<UISprite>();
				UILabel _level=temp.FindChild("level").GetComponent<UILabel>();
				UILabel _name=temp.FindChild("name").GetComponent<UILabel>();
				UISprite _xian=temp.FindChild("xian").GetComponent<UISprite>();
				YSTClick _yst=temp.GetComponent<YSTClick>();
				if(_yst!=null)
				{
					
					_yst.SetId(_item.id);
				}
				GDClick _gdclick=temp.GetComponent<GDClick>();
				if(_gdclick!=null)
				{
					
					_gdclick.SetId(_item.id);
				}
				DJTClick _djtclick=temp.GetComponent<DJTClick>();
				if(_djtclick!=null)
				{
					
					_djtclick.SetId(_item.id);
				}
				SBFClick _sbfclick=temp.GetComponent<SBFClick>();
				if(_sbfclick!=null)
				{
					
					_sbfclick.SetId(_item.id);
				}


                _head.spriteName = _item.head;
				_head.enabled=true;
				if(_item.inWar==true)
				{
					
					_inwar.enabled=true;
				}
				_no_man.enabled=false;
				_xian.enabled=true;
				_level.text="Lv"+_item.level.ToString();
				_level.enabled=true;
				string col=colors[_item.quality-1];
				if(_item.id==0)
				{
			
					_name.text=col+MutliLanguage.GetText("hero_name_own");
                    _head.spriteName = _System.pubElemt.GetHeadName(_System.gamedate.GetMainDate().avataId);

				}
				else
				{
					_name.text= col+_item.name;
				}
				_name.enabled=true;
				i++;
			}
		
		}

		
	}

	public void Set_Head_Choose(Transform tran)
	{

		// Picking the current card again does nothing, so its highlight is not reset.
		if(tran==choose)
		{

			return;
		}
		tran.FindChild("Background").GetComponent<UISlicedSprite>().spriteName="head_choose1";
		if(choose!=null)
		{

			choose.FindChild("Background").GetComponent<UISlicedSprite>().spriteName="head_choose0";
		}
		choose=tran;
	}

	public void Reset_List()
	{
		int panel_count=list_panel.GetChildCount();

		// Card 0 is blanked: head, in-war mark, xian sprite and texts are hidden or emptied, the
		// no_man sprite is shown, and its highlight is removed.
		Transform temp=list_panel.GetChild(0);
		UISprite _head=temp.FindChild("head").FindChild("head").GetComponent<UISprite>();
		UISprite _inwar=temp.FindChild("inwar").GetComponent<UISprite>();
		UISprite _no_man=temp.FindChild("no_man").GetComponent<UISprite>();
		UILabel _level=temp.FindChild("level").GetComponent<UILabel>();
		UILabel _name=temp.FindChild("name").GetComponent<UILabel>();
		UISprite _xian=temp.FindChild("xian").GetComponent<UISprite>();
		_head.enabled=false;
		_inwar.enabled=false;
		_no_man.enabled=true;
		_xian.enabled=false;
		_level.text=string.Empty;
		_name.text=string.Empty;
		temp.FindChild("Background").GetComponent<UISlicedSprite>().spriteName="head_choose0";
		choose=null;
		// Destroy runs at frame end, so old cards are detached first and the new clones follow
		// the first card at once.
		for(int i=panel_count-1;i>=1;i--)
		{

			Transform old=list_panel.GetChild(i);
			old.parent=null;
			Destroy(old.gameObject);
		}
		// Five clones of the blanked card follow it, so the grid ends with six empty cards before
		// the next fill.
		for (int i=0; i<5; i++) {
			
			GameObject view=Instantiate(temp.gameObject) as GameObject;
			view.layer=8;
			view.transform.parent=list_panel;
			view.transform.localScale=temp.localScale;
			view.transform.localPosition=temp.localPosition;
		}
		list_panel.GetComponent<UIGrid>().Reposition();
		
	}
	
	

}
