/*
 * Handles server messages for the camp team war stages, login rewards, VIP, recharge rebates,
 * resource war and a few other panels. Most handlers look up a UI panel by name under
 * UISystemManager.uiManager and pass the received SFS object to that panel's component. If the
 * panel is missing, a handler either does nothing or loads it with GetLoadWondows and looks it up
 * again. Some push notifications do not update a panel themselves. They send a follow-up request
 * such as "CampTeamWar.getCampTeamWarInfo" or a LegionResourceWar request, and the reply to that
 * request drives the panel. LegionResourceWar replies go through SetLegionResourceWarMsg.
 */
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;
using Sfs2X.Entities.Data;
using LitJson;

public partial class NetWorld : MonoBehaviour
{
	/// <summary>
	/// Chooses a branch by the "msgType" string and ignores data that has none; unknown types do
	/// nothing. Most branches act only while a given panel is open. They usually request fresh info
	/// instead of reading the payload. The exceptions are the warFightId in the update messages and
	/// the flower message, whose payload goes straight to QXZL_Final.
	/// </summary>
	private void campTeamWarRequest(SFSObject dataObject)
	{
		if(dataObject.ContainsKey("msgType"))
		{
			string msgType = dataObject.GetUtfString("msgType");
			
			switch(msgType)
			{
			case "activityStageOneUpdate":
				if(UISystemManager.uiManager.transform.FindChild("QXZL_Audition") == null)
					return;
				// When QXZL_click.battle_report is false, the stage info is refreshed. Otherwise
				// the fight data for the warFightId in this message is requested.
				if(!QXZL_click.battle_report)
				{
					_System.netWorld.SendQuestionScenceInfo("CampTeamWar.getCampTeamWarInfo", false);
					Debug.Log("in");
					return;
				}
				else
				{
					// Copies only warFightId from the push into a new request object for the fight
					// data.
					int temID = dataObject.GetInt("warFightId");
					SFSObject sendSFSO = new SFSObject();
					sendSFSO.PutInt("warFightId", temID);
					_System.netWorld.Sendqestion("CampTeamWar.getCampTeamWarFightingData", sendSFSO, true);
					Debug.Log("in");
				}
				break;
				
			case "activityStageOneRefresh":
				if(UISystemManager.uiManager.transform.FindChild("QXZL_Audition") != null || UISystemManager.uiManager.transform.FindChild("QXZL_Join") != null)
					_System.netWorld.SendQuestionScenceInfo("CampTeamWar.getCampTeamWarInfo", false);
				break;
				
			case "activityStageOneClose":
				if(UISystemManager.uiManager.transform.FindChild("QXZL_Audition") == null)
					return;
				_System.netWorld.SendQuestionScenceInfo("CampTeamWar.getCampTeamWarInfo", true);
				break;
				
			case "activityStageTwoOpen":
				if(UISystemManager.uiManager.transform.FindChild("QXZL_Audition_Over") == null)
					return;
				_System.netWorld.SendQuestionScenceInfo("CampTeamWar.getCampTeamWarInfo", true);
				break;
				
			case "activityStageTwoRefresh":
				if(UISystemManager.uiManager.transform.FindChild("QXZL_Final") == null)
					return;
				// QXZL_Final.flower works as a one-shot flag. The first refresh sets it and sends
				// a request, and refreshes are dropped while it stays true.
				if(QXZL_Final.flower)
					return;
				QXZL_Final.flower = true;
				_System.netWorld.SendQuestionScenceInfo("CampTeamWar.getCampTeamWarInfo", false);
				break;
				
			case "activityStageTwoUpdate":
				if(UISystemManager.uiManager.transform.FindChild("QXZL_Final") == null)
					return;
				if(!QXZL_click.battle_report)
				{
					_System.netWorld.SendQuestionScenceInfo("CampTeamWar.getCampTeamWarInfo", false);
					return;
				}
				else
				{
					int temID = dataObject.GetInt("warFightId");
					SFSObject sendSFSO = new SFSObject();
					sendSFSO.PutInt("warFightId",temID);
					_System.netWorld.Sendqestion("CampTeamWar.getCampTeamWarFightingData", sendSFSO, true);
				}
				break;
				
			case "activityStageTwoClose":
				if(UISystemManager.uiManager.transform.FindChild("QXZL_Final") == null)
					return;
				_System.netWorld.SendQuestionScenceInfo("CampTeamWar.getCampTeamWarInfo", false);
				break;
				
			case "activityStageTwoFlower":
				// The flower payload is handed to QXZL_Final.set_flower unchanged, and only while
				// that panel is open.
				Transform temTran = UISystemManager.uiManager.transform.FindChild("QXZL_Final");
				if(temTran == null)
					return;
				Debug.Log("in");
				temTran.GetComponent<QXZL_Final>().set_flower(dataObject);
				break;
			} 
		}
	}

	/// <summary>
	/// Returns when "keepLogin" is absent or its isGet is true, meaning the reward is already
	/// taken. Otherwise "firstSevenDay" chooses between the Continuous_log_in_sp panel and the
	/// Continuous_log_in panel. The chosen panel is loaded if it is not yet open, and then receives
	/// the whole result.
	/// </summary>
	void set_login_reward (ISFSObject result)
	{
		if (!result.ContainsKey ("keepLogin"))
			return;
		ISFSObject temSFSob = result.GetSFSObject ("keepLogin");
		bool isGet = temSFSob.GetBool ("isGet");
		if (isGet) //判断是否领取奖励，如果已领取则返回
			return;
		Debug.Log ("isget=" + isGet);
		bool isfirst = result.GetBool ("firstSevenDay");  //判断是否第一次領取，第一次領取彈出連續7天
		Debug.Log (isfirst);
		if (isfirst) {
			Transform temTran = UISystemManager.uiManager.transform.FindChild ("Continuous_log_in_sp");
			if(temTran == null)
			{
				UISystemManager.uiManager.GetLoadWondows("Continuous_log_in_sp",0,0);
			}
			// The lookup is repeated because temTran is still null when the panel had to be loaded
			// just above.
			temTran = UISystemManager.uiManager.transform.FindChild ("Continuous_log_in_sp");
			temTran.GetComponent<Continuous_log_sp>().set_value(result);
			return;
		}
		Transform temTran2 = UISystemManager.uiManager.transform.FindChild ("Continuous_log_in");
		if(temTran2 == null)
			{
			UISystemManager.uiManager.GetLoadWondows("Continuous_log_in",0,0);
			}
		temTran2 = UISystemManager.uiManager.transform.FindChild ("Continuous_log_in");
		// If loading did not produce the panel, an error is logged and the result is discarded.
		if(temTran2 == null)
		{
			Debug.Log("找不到連續登陸界面");
			return;
		}
		temTran2.GetComponent<Continuous_log_in> ().set_value (result);
	}

	/// <summary>
	/// Marks the reward as claimed on whichever continuous-login panel is open, checking
	/// Continuous_log_in before Continuous_log_in_sp. It then refreshes the money display and shows
	/// the "reward" items. If neither panel is open, nothing is refreshed or shown.
	/// </summary>
	void set_get_keepreward (ISFSObject result)
	{
		Transform temTran = UISystemManager.uiManager.transform.FindChild ("Continuous_log_in");
		if (temTran == null) {
			temTran = UISystemManager.uiManager.transform.FindChild ("Continuous_log_in_sp");
			if(temTran == null)
			{
				Debug.Log("找不到連續登陸界面");
				return;
			}
			temTran.GetComponent<Continuous_log_sp> ().Set_geted ();
			// "isGetAll" is read only on the Continuous_log_in_sp path, where it marks every day
			// as complete.
			bool isGetAll = result.GetBool("isGetAll"); //判断是否7天全部完成
			if(isGetAll)
			{
				temTran.GetComponent<Continuous_log_sp> ().Set_getAll ();
			}
			ISFSObject temSFSob = result.GetSFSObject ("reward");
			UISystemManager.uiManager.mainInfo.update_money ();
			UISystemManager.uiManager.Warm_get_item (temSFSob);
			return;
		}
		temTran.GetComponent<Continuous_log_in> ().Set_geted ();
		ISFSObject temSFSob2 = result.GetSFSObject ("reward");
		UISystemManager.uiManager.mainInfo.update_money ();
		UISystemManager.uiManager.Warm_get_item (temSFSob2);
	}

	/// <summary>
	/// Opens the Continuous_log_in_sp panel if needed, fills it with the result, then calls
	/// set_close on it.
	/// </summary>
	void set_sevenday_sp (ISFSObject result)
	{
		Transform temTran = UISystemManager.uiManager.transform.FindChild ("Continuous_log_in_sp"); //第一次登陆报到界面
		if (temTran == null)
			UISystemManager.uiManager.GetLoadWondows ("Continuous_log_in_sp",0,0);
		temTran = UISystemManager.uiManager.transform.FindChild ("Continuous_log_in_sp");
		Continuous_log_sp temCon = temTran.GetComponent<Continuous_log_sp > ();
		temCon.set_value (result);
		temCon.set_close ();
	}

	void Set_VipLogin(ISFSObject result)
	{
		Transform temTran = UISystemManager.uiManager.transform.FindChild ("VipLogin_UI");
		if(temTran == null)
			return ;
		temTran.GetComponent<VipLogin_UI>().SetInfo(result.GetUtfString("msg"));
	}

	/// <summary>
	/// On success, hides the vip_money element and refreshes money, but only while Main_UI exists.
	/// On failure it shows the localized "get_failed" warning.
	/// </summary>
	void GetVipLogin(ISFSObject result)
	{
		bool temBoo = result.GetBool("isSuccess");
		if(temBoo)
		{
			if(UISystemManager.uiManager.transform.FindChild("Main_UI"))
			{
				UISystemManager.uiManager.set_enable(UISystemManager.uiManager.mainInfo.vip_money,false);
				UISystemManager.uiManager.mainInfo.update_money();
			}
		}
		else
		{
			UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("get_failed"),2);
		}
	}

	void Set_VipUI(ISFSObject result)
	{
		Transform temTran = UISystemManager.uiManager.transform.FindChild ("Vip");
		if(temTran != null)
		{
			temTran.GetComponent<VipManager>().Set_Vip(result);
		}
	}

	/// <summary>
	/// The panel is loaded by its path under RechargeRebate/, while lookups use the bare name
	/// "Recharge_rebate".
	/// </summary>
	void Set_RebateInfo ( ISFSObject result)
	{
		Transform temTran = UISystemManager.uiManager.transform.FindChild("Recharge_rebate"); //充值返利界面
		if(temTran == null)
		{
			UISystemManager.uiManager.GetLoadWondows("RechargeRebate/Recharge_rebate",0,0);
		}
		temTran = UISystemManager.uiManager.transform.FindChild("Recharge_rebate");
		RechargeRebate temRebate = temTran.GetComponent<RechargeRebate>();
		temRebate.Set_value(result);
	}

	void Set_RechargeMode ( ISFSObject result)
	{
		Transform temTran = UISystemManager.uiManager.transform.FindChild("Recharge_mode"); //充值方式
		if(temTran == null)
		{
			UISystemManager.uiManager.GetLoadWondows("RechargeRebate/Recharge_mode",0,0);
		}
		temTran = UISystemManager.uiManager.transform.FindChild("Recharge_mode");
		RechargeMode temRebate = temTran.GetComponent<RechargeMode>();
		temRebate.Set_value(result);
	}

	/// <summary>
	/// Needs the rebate panel to be open already. The flag is read under the key "isSucess" exactly
	/// as spelled. When the flag is false, a warning is shown and the list is left unchanged.
	/// </summary>
	void Update_RebateInfo ( ISFSObject result)
	{
		Transform temTran = UISystemManager.uiManager.transform.FindChild ("Recharge_rebate");
		if (temTran == null)
		{
			Debug.LogError("找不到充值返利界面");
			return;
		}
		bool issuccess = result.GetBool("isSucess");
		if(!issuccess)
		{
			UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("get_failed"),2);
			return;
		}
		temTran.GetComponent<RechargeRebate>().Update_RebateList(result);
	}

	void Update_RechargeModeInfo ( ISFSObject result)
	{
		Transform temTran = UISystemManager.uiManager.transform.FindChild ("Recharge_mode");
		if (temTran == null)
		{
			Debug.LogError("找不到充值返利界面");
			return;
		}
		// Uses the same "isSucess" key and failure warning as Update_RebateInfo, but updates the
		// RechargeMode panel.
		bool issuccess = result.GetBool("isSucess");
		if(!issuccess)
		{
			UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("get_failed"),2);
			return;
		}
		temTran.GetComponent<RechargeMode>().Update_RebateList(result);
	}

	void SetXiaoGui(ISFSObject result)
	{
		Transform temTran = UISystemManager.uiManager.transform.FindChild("MoneyGo_UI");
		if(temTran == null)
		{
			Debug.LogError("找不到小鬼界面");
			return;
		}
		temTran.GetComponent<MoneyGoManager>().set_ui(result);
	}

	void Set_DragonPalace(ISFSObject result)
	{
		Transform temTran = UISystemManager.uiManager.transform.FindChild("DragonPalace");
		if(temTran == null)
		{
			Debug.LogError("找不到界面");
			return;
		}
		Debug.Log("set數據");
		temTran.GetComponent<DragonPalaceManager>().SetInfo(result);
	}

	/// <summary>
	/// Shares the DragonPalace panel with Set_DragonPalace, but calls ShowSeek instead of SetInfo.
	/// </summary>
	void Set_SingelSeek(ISFSObject result)
	{
		Transform temTran = UISystemManager.uiManager.transform.FindChild("DragonPalace");
		if(temTran == null)
		{
			Debug.LogError("找不到界面");
			return;
		}
		temTran.GetComponent<DragonPalaceManager>().ShowSeek(result);
	}

	/// <summary>
	/// Runs as a coroutine and ends at once when "tips" is missing or empty. While BattlerUI
	/// exists, it checks again every 0.5 s, for at most 120 checks, about 60 s, and then shows the
	/// tips even if the battle UI is still open. Each tip then appears 0.5 s after the previous
	/// one, so three tips span about 1.5 s.
	/// </summary>
	IEnumerator tipsRequest(SFSObject result)
	{
		string[] tips = result.GetUtfStringArray("tips");
		if (tips == null || tips.Length == 0)
			yield break;

		int count = 0;
		Transform bat_ui = UISystemManager.uiManager.transform.FindChild ("BattlerUI");

		while (bat_ui != null && count < 120) 
		{
			yield return new WaitForSeconds(.5f);
			count++;
			bat_ui = UISystemManager.uiManager.transform.FindChild ("BattlerUI");
		} 
		foreach(string tip in tips)
		{
			UISystemManager.uiManager.Load_Tx_Warming(tip,1);
			yield return new WaitForSeconds(.5f);
		}
	}

	/// <summary>
	/// Builds the city scene only when _System.scence is null, so a repeated call does nothing. The
	/// clone is renamed to the prefab name. "openBuilding" is taken from result when one is given;
	/// otherwise SetOpenBuild receives null together with the isNewBird flag.
	/// </summary>
	public void LoadCity(ISFSObject result = null)
	{
		if(_System.scence == null)
		{
			//加载场景
			GameObject temRes = Resources.Load("Building/Scence") as GameObject;
			GameObject temSce = Instantiate(temRes) as GameObject;
			temSce.name = temRes.name;
			ISFSObject citySFSobj = null;
			if(result != null)
			{
				citySFSobj = result.GetSFSObject("openBuilding");
			}
			// _System.scence must be assigned before its camera is copied to
			// _System.Instance.ScenceCamera.
			_System.scence = temSce.GetComponent<ScenceManager>();			
			_System.Instance.ScenceCamera = _System.scence._camera;
			bool huoBan = _System.gamedate.GetMainDate().isNewBird;
			ScenceManager.Building.SetOpenBuild(citySFSobj,huoBan);
		}
	}





	/// <summary>
	/// Sets the god vessel request.
	/// </summary>
	/// <param name="result">Result.</param>
	void SetGodVesselRequest(string msgType, ISFSObject result)
	{
		// Does nothing while the GodVessel panel is closed. Message types other than the three
		// listed are ignored.
		Transform temTran = UISystemManager.uiManager.transform.FindChild("GodVessel");
		if(temTran == null)
		{
			return;
		}
		GodVesselManager vesselManager = temTran.GetComponent<GodVesselManager>();
		switch(msgType)
		{
		case "GodVessel.getDrugsList":
			vesselManager.OnResponseGetDrugsList(result);
			break;
		case "GodVessel.getDrugInfo":
			vesselManager.OnResponseGetDrugInfo(result);
			break;
		case "GodVessel.refine":
			vesselManager.OnResponseRefine(result);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Handles resource war push notifications by "msgType". Several branches answer by sending a
	/// request whose reply comes back through SetLegionResourceWarMsg.
	/// </summary>
	void OnResponseResourceWarRequest(ISFSObject result)
	{
		string msgType = result.GetUtfString("msgType");
		Debug.Log("OnResponseLegionWarRequest type: " + msgType);
		switch(msgType)
		{
			//列表变化
		case "sendData":
			{
				Transform temTran = UISystemManager.uiManager.transform.FindChild("LegionResourceWar");
				if(temTran == null)
				{
					break;
				}
				// The attack and defend counts reach the Waring_UI only when the LegionResourceWar
				// panel is found, the uiManager.legionResourceWar reference is set and it has a
				// Waring_UI child.
				int attack = result.GetInt("attack");
				int defend = result.GetInt("defend");
				if(UISystemManager.uiManager.legionResourceWar != null)
				{
					Transform temWaringUI;
					if((temWaringUI = UISystemManager.uiManager.legionResourceWar.transform.FindChild("Waring_UI")) != null )
					{
						temWaringUI.GetComponent<LegionResourceWarWaringUI>().OnResponseChooseChangeNotify(attack, defend);
					}
				}
				break;
			}
			//战斗结果
		case "battleResult":
			{
				Transform temTran = UISystemManager.uiManager.transform.FindChild("LegionResourceWar");
				if(temTran != null)
				{
					// Only requests the fighting state; the reply is handled by
					// OnResponseGetResultState.
					_System.netWorld.SendQuestionScenceInfo("LegionResourceWar.getLegionResourceWarFightingState", false);
				}
				break;
			}
		case "battleSelect":
			{
				// Clears the loading state first, so it ends even when no panel is open. Waring_UI
				// is asked to fetch its choose list again; otherwise an open Signup_UI causes a
				// state request.
				_System.netWorld.SetLoading(false);
				Transform tran;
				if((tran = UISystemManager.uiManager.transform.FindChild("LegionResourceWar")) != null)
				{
					if(tran.FindChild("Waring_UI") != null)
					{
						tran.FindChild("Waring_UI").GetComponent<LegionResourceWarWaringUI>().GetChooseList();
					}
					else if (tran.FindChild("Signup_UI") != null)
					{
						SendQuestionScenceInfo("LegionResourceWar.getLegionResourceWarState", false);
					}
				}
				break;
			}
		case "battleClose":
			{
				if(UISystemManager.uiManager.transform.FindChild("LegionResourceWar"))
				{
					// The reply arrives as "getLegionResourceWarResultFightingState" and ends in
					// HandleBattleCloseRequest.
					SendQuestionScenceInfo("LegionResourceWar.getLegionResourceWarResultFightingState", false);
				}
				break;
			}
		case "battleOpen":
			{
				_System.netWorld.SetLoading(false);
				Transform tran;
				if((tran = UISystemManager.uiManager.transform.FindChild("LegionResourceWar")) != null)
				{
					if(tran.FindChild("Waring_UI") != null)
					{
						tran.FindChild("Waring_UI").GetComponent<LegionResourceWarWaringUI>().GetChooseList();
					}
					else if (tran.FindChild("Signup_UI") != null)
					{
						SendQuestionScenceInfo("LegionResourceWar.getLegionResourceWarState", false);
					}
				}
				else if(BattlerUI.inbattle)
				{
					// During a battle, the ArmywarTips popup is shown with its confirm button
					// hidden and the cancel button moved to (-10.3, -60).
					Transform temTran = UIManager.CreateAssestUnique("UI/LegionResourceWar/ArmywarTips", string.Empty, UISystemManager.uiManager.transform, GameLayer.UI); 
					temTran.FindChild("Confirm_Btn").gameObject.SetActiveRecursively(false);
					temTran.FindChild("Cancel_Btn").localPosition = new Vector3(-10.3f,-60.0f,0.0f);
				}
				else
				{
					// Saves the current isClickScreen into lastScreenState before turning screen
					// clicks off for the tips popup.
					UIManager.lastScreenState = UIManager.isClickScreen;
					UIManager.isClickScreen = false;
					UIManager.CreateAssestUnique("UI/LegionResourceWar/ArmywarTips", string.Empty, UISystemManager.uiManager.transform, GameLayer.UI);
				}
				break;
			}
		case "collectWarExploit":
			{
				//远征军发放战功提示
				if(UISystemManager.uiManager.legionResourceWar != null)
				{
					Transform temWaringUI;
					if((temWaringUI = UISystemManager.uiManager.legionResourceWar.transform.FindChild("Waring_UI")) != null )
					{
						temWaringUI.GetComponent<LegionResourceWarWaringUI>().OnResponseCollectRequest(result);
					}
				}
				break;
			}
		default:
			break;
		}
	}

	/// <summary>
	/// Sends each LegionResourceWar reply to its handler by request name; unknown names are
	/// ignored. Most cases use UISystemManager.uiManager.legionResourceWar directly, so that
	/// reference must be set when these replies arrive.
	/// </summary>
	private void SetLegionResourceWarMsg(string msg, ISFSObject result)
	{
		switch(msg)
		{
		case "LegionResourceWar.getLegionResourceWarState":
			OnResponseGetLegionResourceWarState(result);
			break;
		case "LegionResourceWar.getLegionResourceWarLegionRanking":
			OnResponseGetLegionResourceWarLegionRanking(result);
			break;
		case "LegionResourceWar.getLegionResourceWarPersonalRanking":
			OnResponseGetLegionResourceWarPersonalRanking(result);
			break;
		case "LegionResourceWar.applyLegionResourceWarEnroll":
			// A successful enroll shows the success text, plays the joinbattle sound and tells
			// Signup_UI about it.
			UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("legion_resource_war_text_signup_success"), 1);
			_System.music_manager.Play_effect(music_name.joinbattle);
			UISystemManager.uiManager.legionResourceWar.transform.FindChild("Signup_UI").GetComponent<LegionResourceWarSignupUI>().OnSignupSuccess();
			break;
		case "LegionResourceWar.updateLegionResourceWarUserRoleData":
			UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("legion_resource_war_text_update_success"), 1);
			break;
		case "LegionResourceWar.getLegionResourceWarList":
			OnResponseGetLegionResourceWarList(result);
			break;
		case "LegionResourceWar.chooseLegionResourceWarRival":
			OnResponseChooseLegionResourceWarRival(result);
			break;
		case "LegionResourceWar.getLegionResourceWarFightingData":
			OnResponseLegionResourceWarGetFightData(result);
			break;
		case "LegionResourceWar.getLegionResourceWarResult":
			OnResponseGetLegionResourceWarResult(result);
			break;
		case "LegionResourceWar.getLegionResourceWarEnrollInfo":
			UISystemManager.uiManager.legionResourceWar.ViewTypeRequest(result);
			break;
		case "LegionResourceWar.chooseLegionResourceWarCollectWarExploit":
			OnResponseLegionResourceWarCollect(result);
			break;
		case "LegionResourceWar.getLegionResourceWarFightingState":
			OnResponseGetResultState(result);
			break;
		case "LegionResourceWar.getLegionResourceWarResultFightingState":
			// Loading is cleared even if the LegionResourceWar panel has already been closed.
			_System.netWorld.SetLoading(false);
			if(UISystemManager.uiManager.transform.FindChild("LegionResourceWar"))
			{
				UISystemManager.uiManager.legionResourceWar.HandleBattleCloseRequest(result);
			}
			break;
		}
	}

	private void OnResponseGetLegionResourceWarResult(ISFSObject result)
	{
		UISystemManager.uiManager.legionResourceWar.HandleGetLegionWarResult(result);
	}

	private void OnResponseGetLegionResourceWarState(ISFSObject result)
	{
		int todayOpenRegionWarTimes = result.GetInt("legionWarState");
		UISystemManager.uiManager.legionResourceWar.HandleGetRegionWarStateRequest(result);
	}

	private void OnResponseGetLegionResourceWarLegionRanking(ISFSObject result)
	{
		UISystemManager.uiManager.legionResourceWar.HandleGetArmyListRequest(result);
	}

	private void OnResponseGetLegionResourceWarPersonalRanking(ISFSObject result)
	{
		UISystemManager.uiManager.legionResourceWar.HandleGetPersonalListRequest(result);
	}

	private void OnResponseGetLegionResourceWarList(ISFSObject result)
	{
		// The loading state is set and cleared around a synchronous call, so both changes happen
		// in the same frame.
		SetLoading(true);
		UISystemManager.uiManager.legionResourceWar.HandleChoosingRequest(result);
		SetLoading(false);
	}

	private void OnResponseChooseLegionResourceWarRival(ISFSObject result)
	{
	}

	private void OnResponseLegionResourceWarGetFightData(ISFSObject result)
	{
		// A non-empty "battlemsg" sets jump_ui to "legionResourceWar" and starts the SetBattle
		// coroutine. An empty one requests the war state again instead.
		ISFSObject battleMsgSFSO =  result.GetSFSObject ("battlemsg");
		if(battleMsgSFSO.Size() > 0)
		{
			UISystemManager.uiManager.jump_ui = "legionResourceWar";
			StartCoroutine (SetBattle (result));
		}
		else
		{
			_System.netWorld.SendQuestionScenceInfo("LegionResourceWar.getLegionResourceWarState", false);
		}
	}

	private void OnResponseLegionResourceWarCollect(ISFSObject result)
	{
		UISystemManager.uiManager.legionResourceWar.OnResponseCollect(result);
	}

	private void OnResponseGetResultState(ISFSObject result)
	{
		// Loading is cleared before the panel check, and the result is forwarded only while
		// LegionResourceWar is open.
		_System.netWorld.SetLoading(false);
		if(UISystemManager.uiManager.transform.FindChild("LegionResourceWar"))
		{
			UISystemManager.uiManager.legionResourceWar.HandleBattleResultRequest(result);
		}
	}
	
}
