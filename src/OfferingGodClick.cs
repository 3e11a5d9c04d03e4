/*
 * Handles clicks in the offering panel by object name. The cheapest burner sends its offering
 * request at once. The two gold burners and the warlord call first open a two-button confirmation
 * tip, with the request name and payload stored in ClickTip's static fields. The three auto-offer
 * checkboxes toggle auto offering on the OfferingGod three levels up, and closing refreshes legion
 * info before destroying the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

public class OfferingGodClick : MonoBehaviour {
	void OnClick () {
		switch (transform.name) {
		case "Close":
			SetClose ();
			break;
		case "burner0":
			Setburner0 ();
			break;
		case "burner1":
			Setburner1();
			break;
		case "burner2":
			Setburner2();
			break;
		case "God":
			SetGod ();
			break;
		case "gou1":
			SetAutoGod();
			break;
		case "gou2":
			SetAutoGod();
			break;
		case "gou3":
			SetAutoGod();
			break;
		}
	}
	private void SetAutoGod(){
		UISprite sp = transform.GetComponent<UISprite>();
		Transform parent = transform.parent.parent.parent;
		// Acts only when the object three levels up is the OfferingGod panel. An unticked box
		// turns auto offering on for this box's name, and a ticked box turns it off.
		if(parent.name =="OfferingGod"){
			OfferingGod og = parent.GetComponent<OfferingGod>();
			if(sp.enabled==false){
				og.SetAutoOfferGod(sp,transform.name);
			}else{
				og.SetOffOffer();
			}
		}
	}
	private void SetClose(){
		_System.netWorld.SendQuestionScenceInfo("Legion.getMyLegionInfo",false,true);
		Destroy(transform.parent.gameObject);
	}
	private void Setburner0(){
		SFSObject o = new SFSObject();
		o.PutInt("type",1);
		_System.netWorld.Sendqestion("Legion.offeringGod",o);
	}
	private void Setburner1(){
		SFSObject o = new SFSObject();
		o.PutInt("type",2);
		ShowTip(MutliLanguage.GetText("legion_offergod_text_shangxiang_use_gold_hint1"), "Legion.offeringGod",o);
	}
	private void Setburner2(){
		SFSObject o = new SFSObject();
		o.PutInt("type",3);
		ShowTip(MutliLanguage.GetText("legion_offergod_text_shangxiang_use_gold_hint2"), "Legion.offeringGod",o);
	}
	private void SetGod(){
		int num = transform.parent.GetComponent<OfferingGod>().callWarlordRewardAssets;
		Dictionary<string, string> dec = new Dictionary<string, string>();
		dec.Add("color", "[00CC00]");
		dec.Add("reputation", num.ToString());
		// The hint text is filled with a green colour tag and the warlord reward amount.
		string str = MutliLanguage.GetText("legion_offergod_text_call_god_use_gold_hint",dec);

		ShowTip(str,"Legion.callWarlord",null);
	}
	private void ShowTip(string tip,string message,SFSObject o){
		Transform trans = UISystemManager.uiManager.transform;
		ShowTip st = trans.GetComponent<ShowTip>();
		// These static fields hold a single pending request, so each new tip overwrites the
		// previous one's message and payload.
		ClickTip.tipType = TipType.message;
		ClickTip.message = message;
		ClickTip.o = o;
		st.InitTip(tip,trans,eShowTipType.Two);
	}
}
