/*
 * Handles clicks on ranking and challenge screen widgets, choosing what to do from the clicked
 * object's own name. Each branch either sends a Challenge request through _System.netWorld,
 * destroys a dialog through UIManager, or reads and updates state held by RankManager. That state
 * includes cool_down_label, have_men, can_attack and save_atk_tag. The id stored by SetId is the
 * record id used when requesting a fight replay. Coroutines play window animations and switch a
 * page.
 */
using UnityEngine;
using System.Collections;
using System;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using System.Collections.Generic;
public class rankClick : MonoBehaviour {
	static Dictionary<string,int> zl;
	/// <summary>
	/// Starts at -1 until SetId is called, and the "Check" branch sends whatever value it holds.
	/// </summary>
	private int id=-1;
	
	public void SetId(int _id){
		id = _id;
	}
	public int GetId(){
		return id;
	}
	
	
	/// <summary>
	/// The branch depends on transform.name, so renaming this object in the scene changes what the
	/// click does.
	/// </summary>
	void OnClick(){
		
		
		string name = transform.name;
		UIManager ui = UISystemManager.uiManager;
		RankManager rm = UISystemManager.uiManager.rankingUI;
		switch(name)
		{
		case "yes":
			_System.netWorld.SendQuestionScenceInfo("Challenge.addChallengeCount", false, true);
			// The request goes out before the grandparent dialog is destroyed.
			ui.DestroyResources(transform.parent.parent.gameObject);
			break;
		case "no":
			ui.DestroyResources (transform.parent.parent.gameObject);
			break;
		case "black":
			// Unlike "yes" and "no", this removes only the direct parent.
			ui.DestroyResources (transform.parent.gameObject);
			break;
		case "top1":
			set_taginfo(1);
			
			break;
		case "top2":
			set_taginfo(2);
			
			break;
		case "top3":
			set_taginfo(3);
			
			break;
		case "top4":
			set_taginfo(4);
			
			break;
		case "top5":
			set_taginfo(5);
			
			break;
		case "attack":
			// While the cooldown label shows, the checks run in order: no chosen target gives a
			// warning, then no challenges left gives a warning, and otherwise a gold prompt offers
			// to clear the cooldown at get_cooldowncost().
			if(ui.rankingUI.cool_down_label.enabled ==true){
				if(!ui.rankingUI.have_men){
					UISystemManager.uiManager.Load_Tx_Warming (MutliLanguage.GetText("challenge_text_please_choose_target"), 2);
				}else if(!ui.rankingUI.can_attack){
					UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("challenge_text_error_run_out_of_challenge"), 2);
					
				} else {
					UISystemManager.uiManager.GoldUseMessageBox(rm.transform,"challengeCountAdd",rm.get_cooldowncost(),"attack_case",MutliLanguage.GetText("challenge_text_use_gold_cancel_cold_down_hint"),32);

				}
				
			}else{
				if(ui.rankingUI.can_attack){
					ui.jump_ui = "ranking";
					ui.GetLoadUI (ui.transform, "Loading_atk", false);
				
					SFSObject data = new SFSObject();
					// The selected target, save_atk_tag, is sent as "post", and going_to_atk is
					// raised before the request goes out.
					data.PutInt("post",UISystemManager.uiManager.rankingUI.save_atk_tag);
					RankManager.going_to_atk = true;
					_System.netWorld.Sendqestion("Challenge.challenge",data,1);
				}else{
					UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("challenge_text_error_run_out_of_challenge"),2);
				}
				
			}
			break;
		

		case "Check":
			ui.jump_ui = "ranking";
			SFSObject data1 = new SFSObject();
			data1.PutInt("recordId",id);
			_System.netWorld.Sendqestion ("Challenge.getFightReplay",data1,1);
			
			break;
		case "gift":
			// The "icon_attack1" sprite marks the reward as cooling down; any other sprite hides
			// the gift hint and claims the daily reward.
			if(transform.GetComponent<UISprite>().spriteName == "icon_attack1"){
				string getName = MutliLanguage.GetText("challenge_text_reward_cold_down");
				ui.Load_Tx_Warming(getName,2);
				
			}else{
				UISystemManager.uiManager.rankingUI.gift_warmming.enabled = false;
				_System.netWorld.SendQuestionScenceInfo("Challenge.getDailyReward", false, true);
				
			}
			
			
			
			break;
		case "money_case":
			UISystemManager.uiManager.GoldUseMessageBox(rm.transform,"challengeCountAdd",rm.get_cooldowncost(),"money_case",MutliLanguage.GetText("challenge_text_use_gold_cancel_cold_down_hint"),32);
			
			
			break;
			
		case"conwin_reward":
			conwin_reward_effect();
			break;
		}
		
		

		
		
	}

	void conwin_reward_effect(){
		// The "icon_gift1" sprite makes rankingUI run Set_windows through SendMessage; any other
		// sprite claims the win-streak rewards.
		if(transform.GetComponent<UISprite>().spriteName == "icon_gift1"){
			UISystemManager.uiManager.rankingUI.SendMessage("Set_windows");
		}else{
			_System.netWorld.SendQuestionScenceInfo("Challenge.getKeepWinRewards", false, true);
		}
		
	}

	/// <summary>
	/// After one second it rebuilds gdUI with BuZhen_UI, requests the formation page, then swaps
	/// the checkmark tweens from FengLu_UI to BuZhen_UI.
	/// </summary>
	IEnumerator change(){
		yield return new WaitForSeconds(1f);
		UISystemManager.uiManager.gdUI.DeleteObject();
		UISystemManager.uiManager.GetLoadUI(UISystemManager.uiManager.gdUI.transform.name, UISystemManager.uiManager.gdUI.transform, "BuZhen_UI", false);
		_System.netWorld.SendQuestionScenceInfo("Palace.getFormationPage", false, true);

		Transform change = UISystemManager.uiManager.gdUI.transform.FindChild("Main_UI").FindChild("main").FindChild("BuZhen_UI");
		Transform First = UISystemManager.uiManager.gdUI.transform.FindChild("Main_UI").FindChild("main").FindChild("FengLu_UI");
		change_choose (change, First);
	}

	/// <summary>
	/// Gives a the alpha range of b's checkmark tween, then sets b's tween to fade from 1 to 0.
	/// </summary>
	void change_choose(Transform a, Transform b){
		TweenColor tw3 = a.FindChild ("Checkmark").GetComponent<TweenColor> ();
		TweenColor tw4 = b.FindChild ("Checkmark").GetComponent<TweenColor> ();
		tw3.from.a = tw4.from.a;
		tw3.to.a = tw4.to.a;
		
		tw4.from.a = 1;
		tw4.to.a =0;
	}



	void Start () {
	}
	
	void Update () {
		
	}
	/// <summary>
	/// Keeps the text before the first "(", so "Panel(Clone)" gives "Panel"; a name without "("
	/// returns null.
	/// </summary>
	string GetName(string _name)
	{
		
		int index = _name.IndexOf("(");
		if(index == -1)
		{
			return null;
		}
		_name = _name.Substring(0,index);
		return _name;
	}


	/// <summary>
	/// Uses the trimmed name to find the sibling "_"+name, ping-pongs its position and scale for
	/// wait seconds, sets them back to Once, then destroys the grandparent.
	/// </summary>
	IEnumerator Windows_In(float wait,string name){
		transform.parent.parent.FindChild ("black").GetComponent<UISprite> ().enabled = false;
		string _name = GetName(name);
		TweenPosition tween = transform.parent.parent.transform.FindChild("_"+_name).gameObject.GetComponent<TweenPosition>();
		tween.enabled = true;
		tween.style = UITweener.Style.PingPong;
		TweenScale scale = transform.parent.parent.transform.FindChild("_"+_name).gameObject.GetComponent<TweenScale>();
		scale.enabled = true;
		scale.style = UITweener.Style.PingPong;
		yield return new WaitForSeconds(wait);
		tween.style = UITweener.Style.Once;
		scale.style = UITweener.Style.Once;
		UISystemManager.uiManager.DestroyResources(this.transform.parent.parent.gameObject);
	}

	/// <summary>
	/// Passes the tab index 1 to 5 from the "top" buttons to RankManager.
	/// </summary>
	void set_taginfo(int type){
		UISystemManager.uiManager.rankingUI.set_taginfo (type);
	}
}
