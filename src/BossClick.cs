/*
 * Routes NGUI button clicks on the world boss screens by the clicked GameObject's name, so one
 * script serves many buttons and its action depends on which object it sits on. Most cases forward
 * to the WorldBossManager reached through UISystemManager.uiManager.worldBoss, or send requests
 * through _System.netWorld. State is shared through statics: UIManager.isClickScreen,
 * UIManager.worldboss_lock, WorldBossManager.auto_worldboss, and the ClickTip fields that
 * SetAutoBoss fills before a confirmation tip is shown.
 */
using UnityEngine;
using System.Collections;
using Sfs2X.Entities.Data;

public class BossClick : MonoBehaviour {
	
	
	/// <summary>
	/// Names that match no case fall through and do nothing.
	/// </summary>
	public void OnClick()
	{
		switch(transform.name)
		{
			
			case "back":
				StartCoroutine(ui_move(0.1f));
			break;
			case "Support":
				Support();
			break;
			case "close":
				ClickClose();
			break;
			case "btn_go":
				ClickBtn_Go();
			break;
			case "yes":
				auto_boss();
			break;
			case "Chance":
				UIManager.isClickScreen = true;
				// The popup root is two levels above the button; screen clicks are re-enabled
				// before it is destroyed.
				Destroy(transform.parent.parent.gameObject);
			break;
			case "OK":
				boss_warm();
			break;
			case "gou":
				SetAutoBoss();
			break;
			case "my_rank":
				Set_BossType(0);
				break;
			case "all_rank":
				Set_BossType(1);
				break;
		}
	}
	
	/// <summary>
	/// Type 0 selects the player's own ranking and any other value selects the full ranking.
	/// </summary>
	private void Set_BossType(int type){
		if(type==0){
			UISystemManager.uiManager.worldBoss.Set_BossRankType(0);
		}else{
			UISystemManager.uiManager.worldBoss.Set_BossRankType(1);
		}
	}
	/// <summary>
	/// The checkmark sprite's enabled flag is read as the current auto setting. If it is on, the
	/// request is prepared with auto=false and the cancel text; if it is off, with auto=true and
	/// the open text. Nothing is sent here: the SFSObject and the "Auto.challengeWorldBoss" command
	/// are left in the ClickTip statics for the two-button tip, and the checkmark itself is not
	/// changed.
	/// </summary>
	private void SetAutoBoss()
	{
		SFSObject obj = new SFSObject();
		UISprite gou = transform.GetComponent<UISprite>();
		bool tof = false;
		if(gou.enabled==true)
		{
			tof = false;
			ClickTip.tipType = TipType.message;
			obj.PutBool("auto",tof);
			ClickTip.o = obj;
			ClickTip.message = "Auto.challengeWorldBoss";
			
			System.Collections.Generic.Dictionary<string,string> p = new System.Collections.Generic.Dictionary<string, string>();
			p.Add("color1","[ff2222]");
			p.Add("color2","[00CC00]");
			UISystemManager.uiManager.ShowTipManager.InitTip(MutliLanguage.GetText("world_boss_text_cancel_auto_hang",p),UISystemManager.uiManager.transform,eShowTipType.Two,28);
		}else{
			
			tof = true;
			
			ClickTip.tipType = TipType.message;
			obj.PutBool("auto",tof);
			ClickTip.o = obj;
			ClickTip.message = "Auto.challengeWorldBoss";
			
			System.Collections.Generic.Dictionary<string,string> p = new System.Collections.Generic.Dictionary<string, string>();
			p.Add("color1","[00CC00]");
			p.Add("color2","[00CC00]");
			UISystemManager.uiManager.ShowTipManager.InitTip(MutliLanguage.GetText("world_boss_text_open_auto_hang",p),UISystemManager.uiManager.transform,eShowTipType.Two,28);
			
		}
	}
	/// <summary>
	/// Marks main as the screen to jump to, closes the popup two levels up and opens the
	/// Common/FirstPay window.
	/// </summary>
	private void boss_warm()
	{
		UISystemManager.uiManager.jump_ui="main";
		Destroy(transform.parent.parent.gameObject);
		UISystemManager.uiManager.GetLoadWondows("Common/FirstPay",0,0);
	}
	/// <summary>
	/// isClick holds -1 or 1, so the button's x scale mirrors it at each click. If the tween is
	/// idle, the flag flips and the panel plays PingPong for `wait` seconds, then switches to Once
	/// so it stops at the end of the current pass. A click while the tween is running only
	/// reapplies the scale and leaves the flag unchanged.
	/// </summary>
	IEnumerator ui_move(float wait)
	{
		TweenPosition ui = transform.parent.parent.FindChild("bosswar_ui").GetComponent<TweenPosition>();
		transform.localScale = new Vector3(UISystemManager.uiManager.worldBoss.isClick*1,1,1);
		if(ui.enabled==false){
		UISystemManager.uiManager.worldBoss.isClick = -UISystemManager.uiManager.worldBoss.isClick;
		ui.enabled=true;
		ui.style=UITweener.Style.PingPong;
		yield return new WaitForSeconds(wait);
		ui.style=UITweener.Style.Once;
		}
	}
	void Support()
	{
		WorldBossManager wbm = UISystemManager.uiManager.worldBoss;
		if(wbm.isGoldTip())
		{
			
			// This runs when the buff is priced in gold or costs more jianghun than the player has.
			// A null box means no dialog was shown, so there is nothing to position.
			Transform ts  = UISystemManager.uiManager.GoldUseMessageBox(wbm.transform,"SendAdditional",10,"SendAdditional",MutliLanguage.GetText("world_boss_text_guwu_use_gold_hint"),false);
			
			
			if(ts==null){return;}
			
			ts.localPosition = new Vector3(480,-130,-360);
			
		}else{
			wbm.SendAdditional();
		}
	}
	/// <summary>
	/// When the screen was opened from the activity list (jump_ui "world_boss"), the marker is
	/// cleared and the list is requested again with type 1. Otherwise the main data is reloaded.
	/// </summary>
	void ClickClose()
	{
		if(UISystemManager.uiManager.jump_ui=="world_boss")
		{
			UISystemManager.uiManager.jump_ui=string.Empty;
			SFSObject obj=new SFSObject();
			obj.PutInt("type",1);
			_System.netWorld.Sendqestion("Activities.getActivitiesList",obj,true);
		}
		else
		_System.netWorld.SendQuestionScenceInfo("User.mainData",true,true);
	}
	void ClickBtn_Go()
	{
		_System.gamedate.ClickBossBtn_Go();
	}
	/// <summary>
	/// The checks run in order. If firstpayed is set, the autoboss_warm window opens with screen
	/// clicks blocked and nothing is toggled. If auto challenge is already on, a warning shows
	/// instead. Otherwise the icon toggles: turning it on sets the lock and sends
	/// autoChallageWorldBoss, while turning it off only clears the lock and the icon locally.
	/// </summary>
	void auto_boss()
	{
		if(Main_Info.firstpayed)
		{
			UISystemManager.uiManager.GetLoadWondows("Common/autoboss_warm",0,0);
			UIManager.isClickScreen = false;
			return;
		}
		if(WorldBossManager.auto_worldboss)
		{
			UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("world_boss_text_error_is_already_offline_hang_boss"),2);
			return;
		}
		UISprite ico = transform.GetComponent<UISprite>();
		if(ico.enabled==false)
		{
			ico.enabled=true;
			UIManager.worldboss_lock = true;
			_System.netWorld.SendQuestionScenceInfo("WorldBoss.autoChallageWorldBoss",false,true);
		}
		else
		{
			UIManager.worldboss_lock = false;
			ico.enabled = false;
		}
	}
}
