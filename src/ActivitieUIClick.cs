/*
 * Handles clicks on the legion panel's buttons and on rows of the leader-transfer list, choosing
 * the action by the clicked object's name. Some branches send a server request at once, some load
 * or destroy sub-panels through UISystemManager.uiManager, and the exit and dismiss branches open
 * a confirmation tip whose server message is left in static ClickTip fields. Any name not listed
 * is parsed as a member id: SetChoose stores it in the static legionMemberId, shared by every
 * instance, and SetTran sends it, doing nothing until a row has been chosen.
 */
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using UnityEngine;


public class ActivitieUIClick : MonoBehaviour
{

	void OnClick()
	{
		// Dispatch is by GameObject name, so renaming a button in its prefab moves it to another
		// branch; any unlisted name reaches SetChoose, which expects a number.
		switch (transform.name)
		{
			case "CashCow":
				SetCashCow();
				break;
			case "Boss":
				_System.netWorld.SendQuestionScenceInfo("LegionBoss.getLegionBossState", true, false);
				break;
			case "farm":
				SetFarm();
				break;
			case "?":
				UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("legion_main_text_function_not_open"),2);
				break;
			case "Dissolution":
				SetDissolution();
				break;
			case "god":
				Setgod();
				break;
			case "lookwelfare":
				SetHelp();
				break;
			case "Transfer":
				SetTransfer();
				break;
			case "war":
				Setwar();
				break;
			case "OK":
				SetOK();
				break;
			case "Tran":
				SetTran();
				break;
			case "Close":
				SetClose();
				break;
			case "ExitArmy":
				SetExitArmy();
				break;
			case "Input":
				SetAnnouncement();
				break;
			case "TipClose":
				SetTipClose();
				break;
            case "LegionResourceWar":
                SetResourceWar();
                break;

			default:
				SetChoose();
				break;

		}

	}

	void SetTipClose()
	{
		// Destroys the whole parent object, so this button has to sit directly under the tip it
		// closes.
		Object.Destroy(transform.parent.gameObject);
	}

	void SetExitArmy()
	{
		// The dictionary fills placeholders in the localized text: two color tags and the
		// cooldown, which becomes a string by concatenation with string.Empty.
		Dictionary<string, string> dic=new Dictionary<string, string>();
		dic.Add("color1", "[ff2222]");
		dic.Add("color2", "[ff2222]");
		dic.Add("coldownTime", string.Empty+UISystemManager.uiManager.army.cooldown_time);
		// The exit request is not sent here; its message name goes to ShowTip and is stored for
		// the confirmation tip, with 32 passed as the scale.
		ShowTip(MutliLanguage.GetText("legion_quit_text_hint",dic) , "Legion.exitLegion",32);
	}

	/// <summary>
	/// 设置摇钱树
	/// </summary>
	void SetCashCow()
	{
		ArmyGroup ag = UISystemManager.uiManager.army;  
		string _str=ag.myLegionInfo.closegodtreeTip;
		// A non-empty closegodtreeTip is shown as a warning and ends the method, so the panel is
		// not loaded and no request is sent.
		if(_str!=string.Empty)
		{
		    UISystemManager.uiManager.Load_Tx_Warming(_str,2);
			return;
		}
		MyArmyGroup m = ag.GetMyArmyGroup();
		if (m == null)
			return;
		// The panel is loaded under the player's own legion view before the data request goes out;
		// without that view nothing happens.
		UISystemManager.uiManager.GetLoadUI("ArmyGroup", m.transform, m.waveMoney);
		_System.netWorld.SendQuestionScenceInfo("Legion.getLegionMoneyTreeDataList", false, true);
	}
	/// <summary>
	/// 设置解散军团
	/// </summary>
	void SetDissolution()
	{
		Dictionary<string, string> dic=new Dictionary<string, string>();
		dic.Add("color1", "[ff2222]");
		dic.Add("color2", "[ff2222]");
		dic.Add("coldownTime", string.Empty+UISystemManager.uiManager.army.cooldown_time);
		ShowTip(MutliLanguage.GetText("legion_depart_text_hint",dic), "Legion.dismissLegion",32);
	}
	/// <summary>
	/// 军团神树
	/// </summary>
	void Setgod()
	{
		ArmyGroup ag = UISystemManager.uiManager.army;
		MyArmyGroup m = ag.GetMyArmyGroup();
		if (m == null)
			return;
		UISystemManager.uiManager.GetLoadUI("ArmyGroup", m.transform, m.OfferingGod);
		_System.netWorld.SendQuestionScenceInfo("Legion.getLegionOfferingGodInfo", false, true);
	}
	/// <summary>
	/// 军团农场
	/// </summary>
	void SetFarm()
	{
        // Same gate as SetCashCow, using closefarmTip; only an empty string lets the farm open.
        string tip = UISystemManager.uiManager.army.myLegionInfo.closefarmTip;
        Debug.Log(tip);
        if (tip != "")
        {
            UISystemManager.uiManager.Load_Tx_Warming(tip, 2);
            return;
        }
	    UISystemManager.uiManager.DeleteObJ();
        // The new farm panel replaces whatever reference deleTran held, after DeleteObJ has run.
        UISystemManager.uiManager.deleTran = UIManager.CreateAssestUnique("UI/ArmyGroup/ArmyFarm", "ArmyFarm", UISystemManager.uiManager.transform, GameLayer.UI);
	}

	/// <summary>
	/// 军团额外福利
	/// </summary>
	void SetHelp()
	{
		Transform  t=GetParent();
       // Returns early when the parent already holds a child named ArmyTip; otherwise ArmyTip2 is
       // loaded there and given the level-up text.
       Transform  bg=t.FindChild("ArmyTip");
       if (bg!=null)return;
       UISystemManager.uiManager.GetLoadUI("ArmyGroup", t, "ArmyTip2");
	   // transform.parent is the same Transform as t; a missing ArmyTip2 or tip child throws
	   // NullReferenceException.
	   transform.parent.FindChild("ArmyTip2").FindChild("tip").GetComponent<UILabel>().text=UISystemManager.uiManager.army.myLegionInfo.levelupTip;
	}

	/// <summary>
	/// 转让军团团长
	/// </summary>
	void SetTransfer()
	{
		UISystemManager.uiManager.GetLoadUI("ArmyGroup", GetParent(), "TransferUI");
		SFSObject o=new SFSObject();
		// The TransferUI panel is loaded first, then the member list is requested with memberLevel
		// set to 2.
		o.PutInt("memberLevel",2);
		_System.netWorld.Sendqestion("Legion.getLegionMemberList",o);
	}

	/// <summary>
	/// 积分赛
	/// </summary>
	void Setwar()
	{
		_System.netWorld.SendQuestionScenceInfo("LegionWar.getLegionWarState",true,true);
	}

	void SetResourceWar()
	{
		_System.netWorld.SendQuestionScenceInfo("LegionResourceWar.getLegionResourceWarState", true, true);
	}
	void SetOK()
	{
	   UISystemManager.uiManager.DestroyResources(GetParent().gameObject);
	}

	/// <summary>
	/// Static, so the chosen id is shared by all instances and keeps its value after the transfer
	/// panel is destroyed; -1 means nothing chosen.
	/// </summary>
	public static int  legionMemberId=-1;
	void SetTran()
	{
        if (legionMemberId == -1) return;
	    SFSObject o=new SFSObject();
		o.PutInt("legionMemberId",legionMemberId);
		_System.netWorld.Sendqestion("Legion.transferLegionLeader",o);
		// The panel is destroyed right after Sendqestion returns, without waiting for a reply.
		UISystemManager.uiManager.DestroyResources(GetParent().gameObject);
	}

	void SetClose()
	{
         UISystemManager.uiManager.DestroyResources(GetParent().gameObject);
	}

	
	Transform GetParent()
	{
		return transform.parent;
	}

	/// <summary>
	/// 通用的提示模块
	/// </summary>
	/// <param name="tip"></param>
	/// <param name="message"></param>
	void ShowTip(string tip , string message)
	{
		// The message name reaches the tip through static ClickTip fields rather than as an
		// argument, so each new tip overwrites the values of the one before.
		Transform _parent=UISystemManager.uiManager.transform;
		var _dftip = _parent.GetComponent<ShowTip>();
		ClickTip.tipType = TipType.message;
		ClickTip.message = message;
		string type = tip;
		_dftip.InitTip(type, _parent, eShowTipType.Two);
		
		
	}

	/// <summary>
	/// Same as the overload above, but forwards a scale to InitTip.
	/// </summary>
	void ShowTip(string tip , string message,float scale)
	{
		Transform _parent=UISystemManager.uiManager.transform;
		var _dftip = _parent.GetComponent<ShowTip>();
		ClickTip.tipType = TipType.message;
		ClickTip.message = message;
		string type = tip;
		_dftip.InitTip(type, _parent, eShowTipType.Two,scale);
		
		
	}

    /// <summary>
    /// Static sprite of the currently highlighted row, shared by all instances so only one row
    /// shows as chosen.
    /// </summary>
    static UISlicedSprite u;
	/// <summary>
	/// 转让介绍
	/// </summary>
	void SetChoose()
	{
        // Convert.ToInt32 throws FormatException for a non-numeric name. Example: with nothing
        // chosen, clicking row 1052 stores 1052, sets its bg sprite to btn_choose1, resets the
        // previous row to btn_choose0 and remembers this sprite; clicking 1052 again returns at
        // once.
        int _id = System.Convert.ToInt32(transform.name);
        if (_id == legionMemberId)
            return;
        legionMemberId = _id;
        Transform _bg = transform.FindChild("bg");
        UISlicedSprite _uiSprite = _bg.GetComponent<UISlicedSprite>();
        _uiSprite.spriteName = "btn_choose1";
        if (u != null)
            u.spriteName = "btn_choose0";
        u = _uiSprite;
    }

	void SetAnnouncement()
	{
	    // Unity's SendMessage with default options logs an error when no component on the parent
	    // has SetAnnouncementType.
	    transform.parent.SendMessage("SetAnnouncementType");
	}
	static Dictionary<string,int> rx;
}
