/*
 * Handles every button click on the blacksmith screen: OnClick picks an action from the clicked
 * GameObject's name and, for most actions, from sbfUI.ui_type(), which names the active sub-panel
 * (QH, ZZ, XQ, NQH, FM, JX). Helpers find sibling managers by climbing a fixed number of
 * transform.parent levels and calling FindChild, so they depend on the prefab hierarchy staying as
 * it is. Server requests are SFSObject payloads passed to _System.netWorld.Sendqestion. The id
 * field, set through SetId or written by another instance, says which hero, item or jade the
 * button stands for.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

public class SBFClick : MonoBehaviour
{ 
	private static string sIndex; 
	/// <summary>
	/// The meaning depends on the button holding this component: a hero id for RoleHead and the
	/// equipment slot buttons, a bag item id for RoleHead_b, and a jade id for Baoshi_role and
	/// hecheng. RoleHead does nothing while it is still -1.
	/// </summary>
	int id= -1;
	public void SetId(int _id)
	{
		id= _id;
	}	
	public int GetId()
	{
		return id;
	}

	/// <summary>
	/// Nothing happens when sbfUI is null or when the object's name matches no case. bag_close also
	/// calls this method on other instances to replay a hero choice.
	/// </summary>
	public void OnClick(){
		string name = transform.name;
				       
		if( UISystemManager.uiManager.sbfUI != null ){
			switch(name){
	            // Loads the bag panel under sbfUI, tells it to show equipment, and fills it with
	            // the player's equipment list.
	            case "BB_UI": 
			     Click_BB_btn(name);
			     UISystemManager.uiManager.sbfUI.Sendtooltype("TOOL_TYPE_EQUIPMENT");
		         Dictionary<int,CitemInfo> equiplist = new Dictionary<int, CitemInfo>();
			     equiplist = UISystemManager.uiManager.sbfUI.get_equiplist();
			     UISystemManager.uiManager.sbfUI.SetBBDate(equiplist);
                break;

	             case "_close":
				     // bag_close runs first because it finds the panels through
				     // transform.parent.parent, and that parent is destroyed on the next line.
				     bag_close();
				     UISystemManager.uiManager.DestroyResources(transform.parent.gameObject);
	             break;

	             case "black":
				     UISystemManager.uiManager.DestroyResources(transform.parent.gameObject);
	             break;

				  // The forge button is blocked while its Background sprite is the grey one;
				  // Choose_b_Role and equip_info turn it grey below quality 4.
				  case "DZ_UI":
						if(transform.FindChild("Background").GetComponent<UISprite>().spriteName=="btn_grey0")//按鈕灰色的不能按
						return;
					 Click_DZ_btn();
				break;

                 case "RoleHead":
				 	if(id == -1)
				 		return;
				    ChooseRole();
                 break; 

				 case "RoleHead_b":
					  Choose_b_Role();
                 break;
				
				 case "Baoshi_role":
					  Choose_jewel_Role();
				 break;

                 case "weapon":
				      equip_info(1,true);
				 break;

				 case "fangju":
				      equip_info(2,true);
				 break;
				
				 case "jewelry1":
				      equip_info(3,true);
				 break;
						
				 case "jewelry2":
				      equip_info(4,true);
				 break; 

				case "up_grade":
					// click_wait is stored on sbfUI, so it throttles every up_grade button. A
					// click at 10.0 s stamps the time and a click at 10.3 s is ignored. The stamp
					// is set before the grey check, so a click on a grey button also restarts the
					// 0.5 s window.
					if(Time.time - UISystemManager.uiManager.sbfUI.click_wait <0.5f)
						return;
					UISystemManager.uiManager.sbfUI.click_wait = Time.time;
					if(transform.FindChild("Background").GetComponent<UISprite>().spriteName=="btn_grey0")//按鈕灰色的不能按
						return;
					up_grade();
				break;

				case "yes_dz":
				 	// This is the confirm button of the DZ_UI panel opened by Click_DZ_btn. It
				 	// reads the equipment and hero from ZZ_UI three levels up, sends
				 	// confirmCastMetal, and then removes the panel two levels up.
				 	SFSObject send =new SFSObject(); 
				 	ZZManager dz = transform.parent.parent.parent.FindChild("ZZ_UI").GetComponent<ZZManager>();
					send.PutInt("myToolId",dz.equip_id);
					send.PutInt("heroId",dz.hero_id);
					_System.netWorld.Sendqestion("Blacksmith.confirmCastMetal",send,false);
					UISystemManager.uiManager.DestroyResources(transform.parent.parent.gameObject);
				break;

				case "close_dz":
					 UISystemManager.uiManager.DestroyResources(transform.parent.gameObject);
				break;

				case "no_dz":
						go_hunt();
				break;

				case "hecheng":
					// id was copied here by Choose_jewel_Role, so the compound request is for the
					// jade picked last. canhecheng is cleared as soon as the request is sent.
					HCManager hc = transform.parent.GetComponent<HCManager>();
					SFSObject _send =new SFSObject();
					_send.PutInt("myToolId",id);
					_System.netWorld.Sendqestion("Blacksmith.confirmCompoundJade",_send,false);
					hc.canhecheng = false;
				break;
					
				 case "Up":
					// The jade list is shown four at a time, matching the buttons yushi1 to
					// yushi4. With 10 jades, Down moves the start 0 → 4 → 8 and then stops,
					// because 8 + 4 is not below 10. Up steps back by 4 but does nothing once the
					// start is 0.
					XQManager _XQ = UISystemManager.uiManager.sbfUI.transform.FindChild("XQ_UI").GetComponent<XQManager>();
					if(_XQ.yushi_info_count !=0)
					   _XQ.Set_yushi_info(_XQ.yushi_info_count -4);
				 break;
					
				 case "Down":
					XQManager _XQ1 = UISystemManager.uiManager.sbfUI.transform.FindChild("XQ_UI").GetComponent<XQManager>();
					Dictionary<int,CitemInfo> jewelllist = new Dictionary<int, CitemInfo>();
					jewelllist =  UISystemManager.uiManager.sbfUI.get_numjewellist();
					if(_XQ1.yushi_info_count +4 < jewelllist.Count)
				      _XQ1.Set_yushi_info(_XQ1.yushi_info_count+4);
				 break;

				 case "yushi1":
					 // The number is the slot offset within the current page of four; click_yushi
					 // adds it to yushi_info_count.
					 click_yushi(0);
				 break;
					
				 case "yushi2":
					 click_yushi(1);
				 break;

				 case "yushi3":
					 click_yushi(2);
				 break;
					
				 case "yushi4":
					 click_yushi(3);
				 break;

	             case "gou":
				     set_gou_type();
	             break;

				 // The JX buttons sit at different depths, so each climbs a different number of
				 // parents to reach the same JXManager.
				 case "Btn_Awaken":
					  transform.parent.parent.parent.GetComponent<JXManager>().OnClickAwaken();
				 break;

				 case "Btn_Recast":
					  transform.parent.parent.parent.GetComponent<JXManager>().OnClickRecast();
				 break;

				 case "Btn_Strengthen":
					  transform.parent.parent.parent.GetComponent<JXManager>().OnClickStrengthen();
				 break;

				 case "Check_RecastType":
					  transform.parent.parent.parent.parent.GetComponent<JXManager>().OnClickToggleRecastType();
				 break;

				 case "Check_ShowNext":
					  transform.parent.parent.GetComponent<JXManager>().OnClickToggleShowNext();
				 break;

				 case "AwakeBg":
				 	  SetAwakeBg();
				 break;

			}
		}
	}	 

	/// <summary>
	/// Runs as a coroutine so it can wait for the loading screen before jumping.
	/// </summary>
	void go_hunt(){
		StartCoroutine(InstrRecord());
	}

	IEnumerator InstrRecord(){
		// A jump_id of -1 means no dungeon target is set; a warning is shown and no loading
		// starts.
		if(DZManager.jump_id == -1){
			UISystemManager.uiManager.Load_Tx_Warming("未開啓該副本",2);
			yield break;
		}
		yield return UISwitchLoading.StartLoading();
		UIManager m = UISystemManager.uiManager;
		m.set_jump_dup(DZManager.jump_id);
	}

	/// <summary>
	/// The sprite's visibility is the checkbox state. It is copied into strength_max on the QH
	/// panel, where up_grade reads it to choose the one-key request.
	/// </summary>
	void set_gou_type(){
		if( !GetComponent<UISprite>().enabled ){
			UISystemManager.uiManager.sbfUI.qh_ui().strength_max= true;
			GetComponent<UISprite>().enabled =true;
		} else{
			UISystemManager.uiManager.sbfUI.qh_ui().strength_max= false;
			GetComponent<UISprite>().enabled =false;
		}
	}

    /// <summary>
    /// Loads the UI named after the clicked button as a child of sbfUI.
    /// </summary>
    void Click_BB_btn(string name){
         SBFManager me_b= UISystemManager.uiManager.sbfUI;

	     Transform parents= me_b.transform;
         UISystemManager.uiManager.GetLoadUI(parents.name,parents,name,false);
	}

	/// <summary>
	/// Replays the OnClick of the hero head currently chosen in the active panel so that panel
	/// reloads that hero's equipment after the bag closes. Other panel types do nothing here.
	/// </summary>
	void bag_close(){
		string type = UISystemManager.uiManager.sbfUI.ui_type();
		switch(type){
				case "QH":
			       QHManager qh = transform.parent.parent.FindChild("QH_UI").GetComponent<QHManager>();
			       qh.transform.FindChild("General_UI").GetComponent<WJ_head_List>().choose.GetComponent<SBFClick>().OnClick();
				break;

				case "ZZ":
				    ZZManager zz = transform.parent.parent.FindChild("ZZ_UI").GetComponent<ZZManager>();
				    zz.transform.FindChild("general_list").GetComponent<WJ_head_List>().choose.GetComponent<SBFClick>().OnClick();
				break;

                case "XQ":
				    XQManager xq=  transform.parent.parent.FindChild("XQ_UI").GetComponent<XQManager>();
				   xq.transform.FindChild("general_list").GetComponent<WJ_head_List>().choose.GetComponent<SBFClick>().OnClick(); 
				break;

	 }
  }

	void Click_DZ_btn()
	{
			ZZManager dz = transform.parent.GetComponent<ZZManager>();
			Debug.Log( dz.cost);
			// A positive cost opens the DZ_UI confirmation panel, whose yes_dz button sends the
			// request. A cost of zero or below sends confirmCastMetal at once.
			if( dz.cost >0){
				name = "DZ_UI";
				SBFManager me= UISystemManager.uiManager.sbfUI;
				
				Transform parents= me.transform;
				UISystemManager.uiManager.GetLoadUI(parents.name,parents,name,false);
			} else if(dz.cost <= 0){
			    SFSObject send =new SFSObject();
				send.PutInt("myToolId",dz.equip_id);
				send.PutInt("heroId",dz.hero_id);
				_System.netWorld.Sendqestion("Blacksmith.confirmCastMetal",send,false);
			}
	}

	/// <summary>
	/// The head is highlighted in its list except in JX. For the other types, clicking the hero
	/// that is already chosen leaves that panel unchanged. JX always passes the click on to
	/// ChooseHeroItem.
	/// </summary>
	void ChooseRole(){
	   string type = UISystemManager.uiManager.sbfUI.ui_type();
				if(type != "JX") {
					WJ_head_List qh_l = transform.parent.parent.GetComponent<WJ_head_List>();
					qh_l.Set_Head_Choose(transform);
				}
				heroequip hequip = UISystemManager.uiManager.sbfUI.getchoosec_heroequip(id);
	            switch(type) {
	                  case "NQH":
  	                    NQHManager nqh = UISystemManager.uiManager.sbfUI.nqh_ui();
						if(nqh.chooseHeroId == id) return;
						nqh.Clear_info();
						nqh.chooseHeroId = id;
						nqh.chooseEquipId = -1;
						nqh.SetHeroEquipInfo( hequip );
	                  break;

	                  case "QH":
	                     QHManager qh = transform.parent.parent.parent.GetComponent<QHManager>();
			            // On a new hero, equip_id is reset to 0 and the effects are cleared before
			            // the hero's equipment is loaded, so no slot stays selected from the
			            // previous hero.
			            if(qh.hero_id == id )
				           break;
						 qh.hero_id = id;
						 qh.role_hero_id = id;
						 qh.equip_id = 0;
						 qh.clear_tx();
						 qh.setequipment(hequip,id);
						 UISystemManager.uiManager.sbfUI.choose_eq(hequip);
	 	              break;

	                  case "ZZ":
	                     ZZManager zz = transform.parent.parent.parent.GetComponent<ZZManager>();
			             if(zz.hero_id == id )
				         break;
						 zz.hero_id = id;
						 zz.role_hero_id = id;
						 zz.equip_id = 0;
						 zz.clear_tx();
						 zz.clear_choose_tx();
						 zz.setequipment(hequip,id);
						 zz.choose_eq(hequip);
	 		          break;

	                  case "XQ": 
	                     XQManager xq = transform.parent.parent.parent.GetComponent<XQManager>();
			             if(xq.hero_id == id)
				         break;
						 xq.hero_id =id;
						 xq.equip_id = 0;
						 xq.clear_choose_tx();
						 xq.setequipment(hequip);
						 xq.choose_eq(hequip);
	    	           break;

					  case "FM":
						 FMManager fm = transform.parent.parent.parent.GetComponent<FMManager>();
						 if(fm.hero_id == id )
							break;
						 fm.Clear_info();
						 fm.hero_id =id;	
						 fm.equip_id = -1;
						 fm.get_equip_info(hequip);
					  break;

					case "JX":
						JXManager jx = transform.parent.parent.parent.GetComponent<JXManager>();
						jx.ChooseHeroItem(id, hequip, transform);
					break;
	            }
	}

	/// <summary>
	/// Handles a click on an item in the bag list. If EquipListChoose is not two levels up, nothing
	/// happens. The target panel lives under the bag's grandparent's parent, four levels up.
	/// </summary>
	void Choose_b_Role(){
				EquipListChoose eqlc = transform.parent.parent.GetComponent<EquipListChoose>();

				if(eqlc == null) return;

				eqlc.SetChooseRolePos( transform );//設置選的光效位置

				CitemInfo item = UISystemManager.uiManager.sbfUI.getitem_equip(id);
	            int type = UISystemManager.uiManager.sbfUI.get_bb_equip_type( item );
				string uiType = UISystemManager.uiManager.sbfUI.ui_type();
				switch(uiType){
	                 case "QH":
	                    QHManager qh = transform.parent.parent.parent.parent.FindChild("QH_UI").GetComponent<QHManager>();
						qh.type = type;
						qh.Setequip_info(item,type);
						// A hero_id of -1 marks the chosen item as coming from the bag and not
						// from a hero's slot.
						qh.hero_id = -1;

						b_equip_info();
						load_equip(item);
	                 break;

	                 case "ZZ":
	                    ZZManager zz = transform.parent.parent.parent.parent.FindChild("ZZ_UI").GetComponent<ZZManager>();
						zz.type = type;
						zz.Setequip_info(item,type);
						zz.equip_id = item.myToolId;
						zz.hero_id = -1;

						zz.change_sp = transform.FindChild("equip").FindChild("equip").GetComponent<UISprite>();
						zz.clear_a_tx();

						// Below quality 4 the castMetal price is requested and the forge button
						// goes grey. At quality 4 or above no request is sent and forging is
						// enabled after load_equip.
						if(item.quality < 4){
			                 SFSObject send_zz = new SFSObject();
			                 send_zz.PutInt("myToolId",zz.equip_id);
			                 send_zz.PutInt("heroId",zz.hero_id);
			                 _System.netWorld.Sendqestion("Blacksmith.castMetal",send_zz,false);
							 zz.can_DZ(false);
						}
			
						load_equip(item);
						if(item.quality >= 4)
							zz.can_DZ(true);
	                 break;

	                 case "XQ":
					 	  XQManager xq =transform.parent.parent.parent.parent.FindChild("XQ_UI").GetComponent<XQManager>();
						  xq.hero_id = -1;
						  xq.equip_id = item.myToolId;
						  load_equip(item);
	                 break;
	            }
	}

	void Choose_jewel_Role(){
		EquipListChoose eqlc = transform.parent.parent.GetComponent<EquipListChoose>();
		if(eqlc == null) return;
		
		eqlc.SetChooseRolePos( transform );//設置選的光效位置

		// Copies this jade's id into the hecheng button so its confirmCompoundJade targets the
		// same jade. The compoundJade request that follows asks the server about combining it.
		SBFClick hcclick = transform.parent.parent.parent.FindChild("hecheng").GetComponent<SBFClick>();
		
		CitemInfo item = UISystemManager.uiManager.sbfUI.getitem_yushi(id);

		hcclick.id = id;

		HCManager hc = UISystemManager.uiManager.sbfUI.transform.FindChild("HC_UI").GetComponent<HCManager>();
		hc.Setbaoshi_info(item);

		SFSObject _send =new SFSObject();
		_send.PutInt("myToolId",id);
		 _System.netWorld.Sendqestion("Blacksmith.compoundJade",_send,false);
	}

	/// <summary>
	/// type is the slot number 1–4 (weapon, fangju, jewelry1, jewelry2) and the key into
	/// equipments. When check is true, clicking the slot and hero that are already chosen ends
	/// early; every caller shown passes true.
	/// </summary>
	public void equip_info(int type,bool check){
		string uitype = UISystemManager.uiManager.sbfUI.ui_type();
					 switch(uitype) {
	                 case "QH":
	                    heroequip eqlist = UISystemManager.uiManager.sbfUI.getchoosec_heroequip(id);
						QHManager qh = transform.parent.parent.GetComponent<QHManager>();
						// In QH this runs before the re-click check, so the item window is rebuilt
						// even when the same slot is clicked again.
						load_equip(eqlist.equipments[type]);
						if(qh.type == type && qh.hero_id == id && check)
							return; 
						qh.type = type;
						qh.hero_id = id;
					    qh.Setequip_info(eqlist.equipments[type],type);
						qh.eq_choose(type); //特效选中位置

					    // When equip_100() is true, the panel is updated but the strengthen
					    // request is skipped.
					    if(qh.equip_100()){
							break;
						}
				        SFSObject send = new SFSObject();
				        send.PutInt("myToolId",eqlist.equipments[type].myToolId);
				        _System.netWorld.Sendqestion("Blacksmith.strengthen", send, false);

	                 break;

	                 case "ZZ":
	                    heroequip thequip = UISystemManager.uiManager.sbfUI.getchoosec_heroequip(id);
	                    ZZManager zz = transform.parent.parent.GetComponent<ZZManager>();
						if(zz.type == type && zz.hero_id == id && check)
				     		return;
						zz.setequipment(thequip,id);
						// Re-tapping the chosen slot above keeps its cost. Here the cost is -1 until
						// the new price arrives; Click_DZ_btn would then send confirmCastMetal without
						// a confirmation panel, so the forge button stays grey below quality 4.
						zz.cost = -1;
						zz.clear_a_tx();
						load_equip(thequip.equipments[type]);
						zz.type = type;
						zz.equip_id = thequip.equipments[type].myToolId;
						zz.hero_id = id;
						zz.Setequip_info(thequip.equipments[type],type);

						if(thequip.equipments[type].quality < 4){
			               SFSObject send_zz = new SFSObject();
			               send_zz.PutInt("myToolId",zz.equip_id);
			               send_zz.PutInt("heroId",zz.hero_id);
			               _System.netWorld.Sendqestion("Blacksmith.castMetal",send_zz,false);
						   zz.can_DZ(false);
						} else {
		                   zz.clear_a_tx();
						}

						zz.eq_choose(type);
						if(thequip.equipments[type].quality >= 4)
							zz.can_DZ(true);
	                 break;

	                 // XQ has no re-click check, so every click rebuilds the window and the
	                 // selection.
	                 case "XQ":
	                    heroequip equip = UISystemManager.uiManager.sbfUI.getchoosec_heroequip(id);
	                    XQManager xq = transform.parent.parent.GetComponent<XQManager>();
						load_equip(equip.equipments[type]);
						xq.choose_eq_type = type;
						xq.eq_choose(type);
						xq.hero_id =id;
						xq.equip_id = equip.equipments[type].myToolId;
						xq.set_choose_info(equip.equipments[type]);
				     break;
	        }
       }

	/// <summary>
	/// id here is a bag item id, set by the RoleHead_b button that calls this. The strengthen
	/// request is skipped when equip_100() is true.
	/// </summary>
	public void b_equip_info(){
				QHManager qh = UISystemManager.uiManager.sbfUI.transform.FindChild("QH_UI").GetComponent<QHManager>();
				if(qh.equip_100()){
	                   return;
				}
				SFSObject send = new SFSObject();
				send.PutInt("myToolId",id);
				_System.netWorld.Sendqestion("Blacksmith.strengthen", send, false);
	}

	/// <summary>
	/// The jade index is the page start plus the slot offset: with yushi_info_count 4, yushi3 uses
	/// key 6. It is a dictionary lookup, so a key that is not present throws KeyNotFoundException.
	/// Nothing is sent while XQ.equip_id is 0, which happens after a hero is chosen and before an
	/// item is. holeId is always 0.
	/// </summary>
	public void click_yushi(int type){
		XQManager XQ = transform.parent.GetComponent<XQManager>();
		Dictionary<int,CitemInfo> jewelllist = new Dictionary<int, CitemInfo>();
		jewelllist = UISystemManager.uiManager.sbfUI.get_numjewellist(); //這個LIST裝有玩家的寶石
		if(XQ.equip_id != 0){
			SFSObject send = new SFSObject();
			send.PutInt("myToolId_jade",jewelllist[XQ.yushi_info_count+type].myToolId);
			send.PutInt("myToolId_equipment",XQ.equip_id);
			send.PutInt("holeId",0);
			send.PutInt("heroId",XQ.hero_id);
			_System.netWorld.Sendqestion("Blacksmith.mountJade",send,false);
		}
	}

	void up_grade()
	{
        QHManager qh =  transform.parent.GetComponent<QHManager>();
        // Strengthening stops when the item's strength level equals the player's level, and a
        // localized warning is shown instead.
        if(qh.strength_level == _System.gamedate.GetMainDate().level)
		{
			UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("qianghua_text_qianghua_error_cant_be_higher_than_user"),2);
		   return;
		}

         SFSObject send = new SFSObject();
		 send.PutInt("heroId",qh.hero_id);
	     send.PutInt("myToolId",qh.equip_id);

	      // strength_max is the gou checkbox state; when it is set, oneKeyStrengthen is sent in
	      // place of a single confirmStrengthen.
	      if(!qh.strength_max) {
		 _System.netWorld.Sendqestion("Blacksmith.confirmStrengthen", send, false);
		} else {
		 _System.netWorld.Sendqestion("Blacksmith.oneKeyStrengthen", send, false);
		}
	}

	/// <summary>
	/// The item is stored on sbfUI.equip_save before the window loads. The old windows child is
	/// destroyed first so only one exists. The new window is created under uiManager and then moved
	/// under sbfUI, where the next call will find it.
	/// </summary>
	void load_equip(CitemInfo equip){
		 	UISystemManager.uiManager.sbfUI.equip_save =equip;
			if(UISystemManager.uiManager.sbfUI.transform.FindChild("windows"))
				UISystemManager.uiManager.DestroyResources(UISystemManager.uiManager.sbfUI.transform.FindChild("windows").gameObject);
			UISystemManager.uiManager.GetLoadWondows("Ground/windows",0f,0f);
			UISystemManager.uiManager.transform.FindChild("windows").parent = UISystemManager.uiManager.sbfUI.transform;
		
	}

	/// <summary>
	/// While the TweenColor on Eff is enabled the click is ignored; otherwise the awaken
	/// background's grandparent object is destroyed.
	/// </summary>
	void SetAwakeBg(){
		TweenColor tweenColor = transform.parent.parent.FindChild("Eff").GetComponent<TweenColor>();
		if( tweenColor.enabled )
			return;
		Destroy(transform.parent.parent.gameObject);
	}
}
