/*
 * Shows a timed tooltip for one equipment item. On Awake the window moves to the Tip layer and
 * starts SetDesTime, which reads the saved item of whichever of the Ground, SBF or YST screens is
 * open. It fills the labels through setInfo, waits three seconds, clears that saved item and
 * destroys the window. LateUpdate stops the countdown while the pointer is pressed and restarts it
 * on release, so a held tooltip stays open. The static pos carries the window's last position to
 * the next tooltip, and setInfo grows the background and collider to fit the rows it adds under
 * area.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class windowmanager : MonoBehaviour {

	public UILabel name;
	public UILabel info;
	public Transform area;
	public UILabel shuxing;
	public UILabel lv;
	public UILabel awake;
	
	[SerializeField]
	private Transform line;
	
	[SerializeField]
	private Transform bg;
	
	public int bg_size;
	
	[SerializeField]
	private BoxCollider box;
	
	[SerializeField]
	private UISprite icon;
	private bool isClicking;
	public int fontsize = 24;
	/// <summary>
	/// Shared by all instances: Start places each new window where the previous one was when it
	/// closed or was released.
	/// </summary>
	static Vector3 pos = new Vector3(0,117,-200);
	
	void Awake(){
		UISystemManager.uiManager.setlayer(transform,GameLayer.Tip);
		StartCoroutine(SetDesTime());
	}
	
	void Start(){
		transform.localPosition = pos;
	}
	
	void LateUpdate(){
		// The first branch, taken on mouse release or on the single-touch case beside it, saves
		// the position and restarts the three-second countdown from the beginning.
		if(Input.GetMouseButtonUp(0) || (Input.touchCount==1&&Input.GetTouch(0).tapCount==1&&Input.GetTouch(0).phase==TouchPhase.Began)){
			pos = transform.localPosition;
			isClicking = false;
			StartCoroutine(SetDesTime());
		}else if(Input.GetMouseButtonDown(0) || (Input.touchCount==1&&Input.GetTouch(0).tapCount==1&&Input.GetTouch(0).phase==TouchPhase.Ended)){
			isClicking = true;
			// Stopping every coroutine cancels the pending close, so the window is not destroyed
			// while held.
			StopAllCoroutines();
		}
	}
	
	public IEnumerator SetDesTime(){
		// The screens are checked in this order and only the first one found is used; if none is
		// open, nothing is filled and the window is destroyed at once.
		if(UISystemManager.uiManager.transform.FindChild("Ground")){
			setInfo(UISystemManager.uiManager.gdUI.equip_save);
			yield return new WaitForSeconds(3);
			UISystemManager.uiManager.gdUI.equip_save = null;
		}else if(UISystemManager.uiManager.transform.FindChild("SBF")){
			setInfo(UISystemManager.uiManager.sbfUI.equip_save);
			yield return new WaitForSeconds(3);
			UISystemManager.uiManager.sbfUI.equip_save = null;
		}else if(UISystemManager.uiManager.transform.FindChild("YST")){
			setInfo(UISystemManager.uiManager.ystUI.equip_save);
			yield return new WaitForSeconds(3);
			UISystemManager.uiManager.ystUI.equip_save = null;
		}
		
		// The position is saved before destruction so the next tooltip opens in the same place.
		pos = transform.localPosition;
		UISystemManager.uiManager.DestroyResources(transform.gameObject);
	}
	
	
	/// <summary>
	/// Set at the end of setInfo. Restarted countdowns call setInfo again, and this guard stops the
	/// labels and the background growth from being applied twice.
	/// </summary>
	bool have_setInfo;
	public void setInfo(CitemInfo equip){
		
		if(have_setInfo) return;
		
		string color = _System.pubElemt.GetQuali_Color(equip.quality);
		
		// Example: an item named Sword at strengthen level 5 gives the quality colour code, then
		// Sword [-](Lv5), where [-] ends the colour.
		name.text = color + equip.name.ToString() + " [-](Lv" + equip.strengthenLevel.ToString() + ")";
		
		Debug.Log(equip.subtype);
		icon.spriteName = WeaponsInfo.Change_WeaponTypeToIcon(equip.subtype);
		icon.enabled = true;
		
		info.text = equip.tooDesc;
		
		// Index of the next free row under area; child 0 is not touched here, so optional rows
		// start at child 1.
		int show_num = 1;
		int bb_equip_type = get_bb_equip_type(equip);
		// Type 0 (subtype above 11) matches no case and leaves shuxing as it was; for type 4, a
		// fight_speed of 0.15 is shown as +15%.
		switch(bb_equip_type){
		case 1:
			shuxing.text = MutliLanguage.GetText("comm_attr_attack_long") + "[00aeef]+" + equip.attack.ToString() + "[-]";
			break;
		case 2:
			shuxing.text = MutliLanguage.GetText("comm_attr_defense_long") + "[00aeef]+" + equip.defense.ToString() + "[-]";
			break;
		case 3:
			shuxing.text = MutliLanguage.GetText("comm_attr_hitPoint_long") + "[00aeef]+" + equip.life.ToString() + "[-]";
			break;
		case 4:
			shuxing.text = MutliLanguage.GetText("comm_attr_fight_speed_long") + "[00aeef]+" + (equip.fight_speed*100).ToString() + "%[-]";
			break;
		}
		
		// A negative awakeLevel matches neither branch and leaves the awake label unchanged.
		if(equip.awakeLevel>0){
			string add_stren = string.Empty;
			if(equip.awakenStrengthenLevel > 0){
				add_stren = "(+" + equip.awakenStrengthenLevel.ToString() + ")";
			}
			awake.text = "[FF5A00]" + MutliLanguage.GetText("comm_equipment_awake_level",equip.awakeLevel.ToString()) + add_stren;
		}else if(equip.awakeLevel==0){
			awake.text = "[000000]" + MutliLanguage.GetText("comm_equipment_sleep");
		}
		
		string temp;
		
		// An empty result from strengvalue means no bonus is positive, so the row is skipped and
		// show_num does not move.
		string value = strengvalue( equip.externalValues);
		if(value != string.Empty){
			Transform child = area.GetChild(show_num);
			show_num++;
			child.FindChild("title").GetComponent<UILabel>().text = MutliLanguage.GetText("palace_code_windowmanager_addition");
			child.FindChild("value").GetComponent<UILabel>().AutoSize_oneLine = true;
			child.FindChild("value").GetComponent<UILabel>().text = value;
		}
		
		value = fengmovalue( equip.fengmoValues);
		if(value != string.Empty){
			value += "  (" + MutliLanguage.GetText("palace_code_windowmanager_hero_level",equip.fengmoLevel.ToString()) + ")";
			Transform child = area.GetChild(show_num); show_num++;
			child.FindChild("title").GetComponent<UILabel>().text = MutliLanguage.GetText("palace_code_windowmanager_fengmo");
			child.FindChild("value").GetComponent<UILabel>().text = value;
		}
		
		int vlaue_line = 0;
		// The hole row uses the next free child but does not advance show_num, so the height added
		// below counts only the bonus and enchant rows.
		if(equip.holeCount > 0)
		{
			Transform ts = area.GetChild(show_num); 
			ts.FindChild("title").GetComponent<UILabel>().text = MutliLanguage.GetText("palace_code_windowmanager_yushi");
			UILabel label = ts.FindChild("value").GetComponent<UILabel>();
			string add_hole = string.Empty;
			vlaue_line = equip.holeCount;
			// Writes one line per hole, numbered from 1. A filled hole shows its description, with
			// the bonus coloured, followed by its name; an empty hole shows the no-stone text.
			for(int i = 0; i < vlaue_line; i++)
			{
				if(equip.holes[i] != null){
					temp = add_hole;
					add_hole = temp + "[6C6C6C]" + MutliLanguage.GetText("palace_code_windowmanager_hole",(i + 1).ToString()) + "[-]  " + 
						sub_plus(equip.holes[i].tooDesc)  + "(" + equip.holes[i].name + ")[-]\n";
					
				}else{
					temp = add_hole;
					add_hole = temp + "[6C6C6C]" + MutliLanguage.GetText("palace_code_windowmanager_hole",(i + 1).ToString()) + "[-]  " + MutliLanguage.GetText("palace_code_windowmanager_have_no_stone") + "\n";
				}
			}
			label.text = add_hole;
		}
		
		// Resizing happens only when the item has holes; vlaue_line is reduced by one, so only the
		// hole lines after the first add height.
		if(vlaue_line>0){
			vlaue_line--;
			
			int holdmoreheight = 0;
			if(show_num>1){
				// Example: holeCount 3, both optional rows shown (show_num 3), fontsize 24,
				// bg_size 30: vlaue_line becomes 2, and line and info move down by 2*24 + 2*30 =
				// 108.
				holdmoreheight +=  bg_size * (show_num - 1);
			}
			
			Vector3 post = line.localPosition;
			line.localPosition = new Vector3(post.x,post.y - vlaue_line * fontsize - holdmoreheight,post.z);
			
			Transform ts1 = info.transform;
			post = ts1.localPosition;
			ts1.localPosition = new Vector3(post.x,post.y - vlaue_line * fontsize - holdmoreheight,post.z);
			
			// This check runs after line and info have moved, so a description longer than 17
			// characters only enlarges the background by one more font line.
			if(info.text.Length > 17){
				holdmoreheight += fontsize;
			}
			
			post = bg.localScale;
			bg.localScale = new Vector3(post.x,post.y + vlaue_line * fontsize + holdmoreheight,post.z);
			
			post = bg.localScale;
			// The collider takes the background's scale as its size. When the height is above 149,
			// the collider's centre y is set to 129 minus half the excess; for example, a height
			// of 257 gives 129 - 108/2 = 75.
			box.size = post;
				
			float a = bg.localScale.y - 149;
			post = box.center;
			if(a > 0)
				box.center = new Vector3(bg.localPosition.x,129 - a / 2,0);
		}
		
		GetComponent<UIPanel>().enabled = true;
		have_setInfo = true;
	}
	
	
	/// <summary>
	/// Subtypes below 8, including negatives, give 1; 8 and 9 give 2; 10 gives 3; 11 gives 4;
	/// anything above gives 0, which setInfo treats as no main stat line.
	/// </summary>
	public int get_bb_equip_type(CitemInfo item){
		if(item.subtype < 8){
			return 1;//is gongji
		}else if(item.subtype < 10){
			return 2;//is fangyu
		}else if(item.subtype == 10){
			return 3;//is yaoshui
		}else if(item.subtype == 11){
			return 4;//is sudu
		}
		return 0;
	}
	
	/// <summary>
	/// Maps weapon codes 1 to 7 to a bracketed localized type name and any other code to an empty
	/// string.
	/// </summary>
	string change_weapon(int i){
		switch(i){
		case 1:
			return "(" + MutliLanguage.GetText("comm_equipment_type_jian") + ")";
		case 2:
			return "(" + MutliLanguage.GetText("comm_equipment_type_dao") + ")";
		case 3:
			return "(" + MutliLanguage.GetText("comm_equipment_type_dadao") + ")";
		case 4:
			return "(" + MutliLanguage.GetText("comm_equipment_type_qiang") + ")";
		case 5:
			return "(" + MutliLanguage.GetText("comm_equipment_type_shan") + ")";
		case 6:
			return "(" + MutliLanguage.GetText("comm_equipment_type_quantao") + ")";
		case 7:
			return "(" + MutliLanguage.GetText("comm_equipment_type_gong") + ")";
		default:
			return string.Empty;
		}
	}
	
	/// <summary>
	/// Colours the text from the first '+' onward. If there is no '+', the text is returned
	/// uncoloured.
	/// </summary>
	string sub_plus(string des){
		if(des == string.Empty || des == null){
			return string.Empty;
		}
		// Example: Attack+20 becomes Attack[00aeef]+20[-], so the colour runs from the plus sign
		// to the end.
		int index = des.IndexOf("+");
		if(index < 0) return des;
		string tmp = des;
		tmp = tmp.Insert(index,"[00aeef]") + "[-]";
		return tmp;
	}
	
	/// <summary>
	/// 将信息附魔放入字符串里
	/// </summary>
	string fengmovalue(CitemInfo fengmovalues){
		
		// Reports only the first positive stat in this order, not all of them. Whole-number stats
		// are truncated to int, and rates are multiplied by 100 and shown with %.
		string value = string.Empty;
		
		if(fengmovalues.life > 0){
			value = MutliLanguage.GetText("comm_attr_hitPoint_long") + "[00aeef]+" + ((int)fengmovalues.life) + "[-]";
		}else if(fengmovalues.attack > 0){
			value = MutliLanguage.GetText("comm_attr_attack_long") + "[00aeef]+" + ((int)fengmovalues.attack) + "[-]";
		}else if(fengmovalues.defense > 0){
			value = MutliLanguage.GetText("comm_attr_defense_long") + "[00aeef]+" + ((int)fengmovalues.defense) + "[-]";
		}else if(fengmovalues.power > 0){
			value = MutliLanguage.GetText("comm_attr_power_long") + "[00aeef]+" + ((int)fengmovalues.power) + "[-]";
		}else if(fengmovalues.command > 0){
			value = MutliLanguage.GetText("comm_attr_command_long") + "[00aeef]+" + ((int)fengmovalues.command) + "[-]";
		}else if(fengmovalues.intelligence > 0){
			value = MutliLanguage.GetText("comm_attr_intelligence_long") + "[00aeef]+" + ((int)fengmovalues.intelligence) + "[-]";
		}else if(fengmovalues.hitrate > 0){
			value = MutliLanguage.GetText("comm_attr_hitRate") + "[00aeef]+" + (fengmovalues.hitrate * 100) + "%[-]";
		}else if(fengmovalues.critrate > 0){
			value = MutliLanguage.GetText("comm_attr_critRate") + "[00aeef]+" + (fengmovalues.critrate * 100) + "%[-]";
		}else if(fengmovalues.dodgerate > 0){
			value = MutliLanguage.GetText("comm_attr_dodgeRate") + "[00aeef]+" + (fengmovalues.dodgerate * 100) + "%[-]";
		}else if(fengmovalues.fight > 0){
			value = MutliLanguage.GetText("comm_attr_fight") + "[00aeef]+" + ((int)fengmovalues.fight) + "[-]";
		}else if(fengmovalues.fight_speed > 0){
			value = MutliLanguage.GetText("comm_attr_fightSpeed") + "[00aeef]+" + (fengmovalues.fight_speed * 100) + "%[-]";
		}
		return value;
	}
	
	string strengvalue(CitemInfo fengmovalues){
		// Unlike fengmovalue, this appends every positive stat, each followed by a space. With
		// none positive the result stays empty, which setInfo uses to skip the row.
		string value = string.Empty;
		if(fengmovalues.life > 0){
			value += MutliLanguage.GetText("comm_attr_hitPoint_long") + "[00aeef]+" + ((int)fengmovalues.life) + "[-] ";
		}
		
		if(fengmovalues.attack > 0){
			value += MutliLanguage.GetText("comm_attr_attack_long") + "[00aeef]+" + ((int)fengmovalues.attack) + "[-] ";
		}
		
		if(fengmovalues.defense > 0){
			value += MutliLanguage.GetText("comm_attr_defense_long") + "[00aeef]+" + ((int)fengmovalues.defense) + "[-] ";
		}
		
		if(fengmovalues.power > 0){
			value += MutliLanguage.GetText("comm_attr_power_long") + "[00aeef]+" + ((int)fengmovalues.power) + "[-] ";
		}
		
		if(fengmovalues.command > 0){
			value += MutliLanguage.GetText("comm_attr_command_long") + "[00aeef]+" + ((int)fengmovalues.command) + "[-] ";
		}
		
		if(fengmovalues.intelligence > 0){
			value += MutliLanguage.GetText("comm_attr_intelligence_long") + "[00aeef]+" + ((int)fengmovalues.intelligence) + "[-] ";
		}
		
		if(fengmovalues.hitrate > 0){
			value += MutliLanguage.GetText("comm_attr_hitRate") + "[00aeef]+" + (fengmovalues.hitrate * 100) + "%[-] ";
		}
		
		if(fengmovalues.dodgerate > 0){
			value += MutliLanguage.GetText("comm_attr_dodgeRate") + "[00aeef]+" + (fengmovalues.dodgerate*100) + "%[-] ";
		}
		
		if(fengmovalues.hurtadd > 0){
			value += MutliLanguage.GetText("comm_attr_hurtAdd_long") + "[00aeef]+" + (fengmovalues.hurtadd * 100) + "%[-] ";
		}
		
		if(fengmovalues.critrate > 0){
			value += MutliLanguage.GetText("comm_attr_critRate") + "[00aeef]+" + (fengmovalues.critrate*100) + "%[-] ";
		}
		
		if(fengmovalues.critHurt > 0){
			value += MutliLanguage.GetText("comm_attr_critHurt") + "[00aeef]+" + (fengmovalues.critHurt*100) + "%[-] ";
		}
		
		if(fengmovalues.hurtavoidance > 0){
			value += MutliLanguage.GetText("comm_attr_hurtAvoidance") + "[00aeef]+" + (fengmovalues.hurtavoidance*100) + "%[-] ";
		}
		
		if(fengmovalues.resist > 0){
			value += MutliLanguage.GetText("comm_attr_resist") + "[00aeef]+" + (fengmovalues.resist*100) + "%[-] ";
		}
		
		if(fengmovalues.fight > 0){
			value += MutliLanguage.GetText("comm_attr_fight") + "[00aeef]+" + ((int)fengmovalues.fight) + "[-] ";
		}
		
		if(fengmovalues.fight_speed > 0){
			value += MutliLanguage.GetText("comm_attr_fight_speed_long") + "[00aeef]+" + (fengmovalues.fight_speed * 100) + "%[-] ";
		}
		
		if(fengmovalues.firstAttack > 0){
			value += MutliLanguage.GetText("comm_attr_firstAttack") + "[00aeef]+" + ((int)fengmovalues.firstAttack) + "[-] ";
		}
		
		return value;
	}
}
