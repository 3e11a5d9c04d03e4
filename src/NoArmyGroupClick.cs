/*
 * Handles clicks on the no-legion panel's buttons and list rows, dispatching on the clicked
 * object's name. The selected legion id and its highlighted frame are held in static fields shared
 * by every instance, with -1 meaning nothing is chosen. Apply and cancel requests send that id,
 * and switching between the join and applied panels clears it. The other buttons send create and
 * search requests, open the create dialog, close dialogs and toggle between the partial and full
 * legion lists.
 */
using UnityEngine;
using System;
using Sfs2X.Entities.Data;

public class NoArmyGroupClick : MonoBehaviour {
	/// <summary>
	/// Frame of the currently selected row. It is shared by all instances, so selecting another row
	/// can reset its sprite.
	/// </summary>
	static Transform kuang;
	void OnClick () {
		switch (transform.name) {
		case "ApplyJoin":
			SetApplyJoin ();
			break;
		case "CreateArmyGroup":
			SetCreateArmyGroup();
			break;
		case "Search":
			SetSearch();
			break;
		case "CancelApply":
			SetCancelApply();
			break;
		case "CreateJoin":
			SetCreateJoin("Join");
			break;
		case "HasApplied":
			SetHasApplied("HasAppliedUI");
			break;
		case "Close":
			SetClose();
			break;
		case "Create":
			SetCreate();
			break;
		case "change_mode":
			set_change_mode();
			break;
		default:
			// Any other name is taken to be a row whose name is a numeric id; a non-numeric name
			// makes Convert.ToInt32 throw.
			SetChoose ();
			break;
		} 
	}
	private void set_change_mode(){
		UISprite Gou = transform.FindChild("gou").GetComponent<UISprite>();
		JoinManager _list = transform.parent.GetComponent<JoinManager>();
		Transform trans = _list.GetListTranform();
		// A ticked box means the partial list (cg) is showing. Clicking switches to all_cg, which
		// falls back to cg when empty, and clears the tick.
		if(Gou.enabled){
			if(UISystemManager.uiManager.army.all_cg.Count == 0){
				UISystemManager.uiManager.army.all_cg = UISystemManager.uiManager.army.cg;
			}
			for (int i = trans.childCount; i > 0; i--) {
				Destroy(trans.GetChild(i - 1).gameObject);
			}
			_list.SetArmyGroupList(UISystemManager.uiManager.army.all_cg);
			_list.show_part=false;
			Gou.enabled=false;
		}else{
			for (int i = trans.childCount; i > 0; i--) {
				Destroy(trans.GetChild(i - 1).gameObject);
			}
			_list.SetArmyGroupList(UISystemManager.uiManager.army.cg);
			Gou.enabled=true;
			_list.show_part=true;
		}
	}
	/// <summary>
	/// The selected id, or -1 when none is selected. Rows on the applied panel are named by
	/// application id, so this field then holds an application id.
	/// </summary>
	static int legionId = -1;
	private void SetApplyJoin(){
		if(legionId == -1){
			return;
		}
		SFSObject o = new SFSObject();
		o.PutInt("legionId",legionId);
		_System.netWorld.Sendqestion("Legion.sendLegionApply",o);
	}
	private void SetChoose() {
		// Clicking the row that is already selected does nothing.
		if(legionId == Convert.ToInt32(transform.name)){
			return;
		}
		Transform trans = transform.FindChild("kuang");
		trans.GetComponent<UISlicedSprite>().spriteName = "btn_choose1";
		legionId = Convert.ToInt32(transform.name);
		if(kuang!=null){
			kuang.GetComponent<UISlicedSprite>().spriteName = "btn_choose0";
		}
		kuang = trans;
		// The apply button is refreshed only while the join panel is open.
		Transform ha = isHave("Join");
		if(ha != null){
			ha.parent.GetComponent<NoArmyGroup>().SetApplyJoinType(legionId);
		}
	}
	private void SetHasApplied(string _name){
		// If the panel is already open, there is nothing to do. Otherwise the selection is
		// cleared, the other panel destroyed, this panel loaded and its list requested.
		if(isHave(_name) != null){
			return;
		}
		legionId = -1;
		UISystemManager.uiManager.DestroyResources(GetParent().FindChild("Join").gameObject);
		UISystemManager.uiManager.GetLoadUI("ArmyGroup",GetParent(),"HasAppliedUI",false);
		_System.netWorld.SendQuestionScenceInfo("Legion.getMyLegionApplyList",false,true);
	}
	//切換面板
	private void SetCreateJoin(string _name){
		if(isHave(_name) != null){
			return;
		}
		legionId = -1;
		UISystemManager.uiManager.DestroyResources(GetParent().FindChild("HasAppliedUI").gameObject);
		UISystemManager.uiManager.GetLoadUI("ArmyGroup",GetParent(),"Join",false);
		_System.netWorld.SendQuestionScenceInfo("Legion.getLegionInfoList",false,true);
	}
	private Transform isHave(string _name){
		return GetParent().FindChild(_name);
	}
	private Transform GetParent(){
		ArmyGroup ag = UISystemManager.uiManager.army;
		return ag.GetChild(ag.noArmyGroup);
	}
	private void SetCancelApply(){
		if(legionId == -1){
			return;
		}
		SFSObject o = new SFSObject();
		// Sent as legionApplyId, matching the application ids used as row names on the applied
		// panel.
		o.PutInt("legionApplyId",legionId);
		_System.netWorld.Sendqestion("Legion.cancelLegionApply",o);
	}
	private void SetSearch(){
		Transform trans = transform.parent;
		Transform input = trans.FindChild("Input");
		UIInput ui = input.GetComponent<UIInput>();
		// The keyword is taken from the input's label text and sent as is, even when empty.
		string str = ui.label.text;
		SFSObject o = new SFSObject();
		o.PutUtfString("keyword",str);
		_System.netWorld.Sendqestion("Legion.getLegionInfoList",o);
	}
	private void SetCreateArmyGroup(){
		UISystemManager.uiManager.GetLoadUI("ArmyGroup",transform.parent,"CreateArmyBG",false);
		UILabel lab = transform.parent.FindChild("CreateArmyBG").FindChild("cost").GetComponent<UILabel>() as UILabel;
		lab.text = UISystemManager.uiManager.army.out_assets.ToString();
	}
	private void SetCreate() {
		Transform trans = transform.parent.FindChild("Input");
		UIInput ui = trans.GetComponent<UIInput>();
		string str = ui.label.text;

		// An empty name sends nothing and keeps the dialog open; otherwise the dialog closes right
		// after the request.
		if(str == string.Empty){
			return;
		}
		SFSObject o = new SFSObject();
		o.PutUtfString("legionName",str);
		_System.netWorld.Sendqestion("Legion.createLegion",o);
		SetClose();
	}
	private void SetClose(){
		UISystemManager.uiManager.DestroyResources(transform.parent.gameObject);
	}
}
