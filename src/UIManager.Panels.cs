/*
 * Builds popup dialogs and gold-spend prompts from Resources prefabs, and keeps the tables that
 * turn request names into panel prefab names. Start fills the tables, and GetCurLoadUI reads them.
 * Each open panel's manager component is reached through a lazy accessor that searches the direct
 * children of onself by the panel's name constant and caches the result. DeleteLastUI clears that
 * cache for the panel held in deleTran before DeleteObJ destroys it, so the next read searches
 * again. Small helpers pulse "new" icons, shake the UI camera and start the legion war flows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using Sfs2X.Entities.Data;


public partial class UIManager {

	/// <summary>
	/// Instantiates the shared message box under parent on layer 8, copying the prefab's local
	/// scale and position so it appears where the prefab was authored. The default scal of -1
	/// leaves the Label's scale alone; any other value sets its x and y, so 0.8 gives (0.8,0.8,1).
	/// </summary>
	public void MessageBox(Transform parent,string text,float scal=-1)
	{
		GameObject g=Resources.Load("UI/Common/MessageBox")as GameObject;
		GameObject box=Instantiate(g.transform.gameObject)as GameObject;
		box.name=g.name;
		box.transform.parent=parent;
		box.layer=8;
		box.transform.localScale=g.transform.localScale;
		box.transform.localPosition=g.transform.localPosition;
		box.transform.FindChild("Label").GetComponent<UILabel>().text=text;
		if(scal!=-1)
			box.transform.FindChild("Label").localScale=new Vector3(scal,scal,1);
		g=null;
	}
	/// <summary>
	/// Same box as above, but callback, a method name, is handed with parent to the MessageBox
	/// component, which decides what runs on confirm.
	/// </summary>
	public void MessageBox(Transform parent,string text,string callback)
	{
		GameObject g=Resources.Load("UI/Common/MessageBox")as GameObject;
		GameObject box=Instantiate(g.transform.gameObject)as GameObject;
		box.name=g.name;
		box.transform.parent=parent;
		box.layer=8;
		box.transform.localScale=g.transform.localScale;
		box.transform.localPosition=g.transform.localPosition;
		box.transform.FindChild("Label").GetComponent<UILabel>().text=text;
		box.transform.GetComponent<MessageBox>().SetConfirmEventHandler(parent,callback);
		g=null;
	}
	/// <summary>
	/// Static, so it can be called without a UIManager reference. It loads the two-button prefab
	/// and registers both handler names on the same MessageBox component.
	/// </summary>
	public static void ConfirmMessageBox(Transform parent,string text,string confirmCallback,string cancelCallback)
	{
		GameObject g=Resources.Load("UI/Common/ConfirmMessageBox")as GameObject;
		GameObject box=Instantiate(g.transform.gameObject)as GameObject;
		box.name=g.name;
		box.transform.parent=parent;
		box.layer=8;
		box.transform.localScale=g.transform.localScale;
		box.transform.localPosition=g.transform.localPosition;
		box.transform.FindChild("Label").GetComponent<UILabel>().text=text;
		box.transform.GetComponent<MessageBox>().SetConfirmEventHandler(parent,confirmCallback);
		box.transform.GetComponent<MessageBox>().SetCancelEventHandler(parent,cancelCallback);
		g=null;
	}
	/// <summary>
	/// 到期后重置不再提示的记录
	/// </summary>
	void RefreshGoldUseTipTime(string saveName)
	{
		string timeText=PlayerPrefs.GetString(saveName+"_Time");
		if(timeText!=string.Empty)
		{
			DateTime endTime=DateTime.Parse(timeText);
			DateTime now=DateTime.Now.ToLocalTime();
			if(now.CompareTo(endTime)>0)
			{
				PlayerPrefs.SetInt(saveName,0);
			}
		}
		else
		{
			PlayerPrefs.SetInt(saveName,0);
		}
	}
	/// <summary>
	/// Refreshes the expiry first, so a lapsed "don't remind me" choice counts as 0 here. With flag
	/// 0 it shows GoldUseTips with the amount and gives the component saveName and yesHandler to
	/// act on, returning the popup. Otherwise no popup is made, yesHandler is sent to parent at
	/// once, and the result is null. A null return therefore means the action already ran.
	/// </summary>
	public Transform GoldUseMessageBox(Transform parent,string saveName,int gold,string yesHandler)
	{
		RefreshGoldUseTipTime(saveName);
		if(PlayerPrefs.GetInt(saveName)==0)
		{
			GameObject g=Resources.Load("UI/Common/GoldUseTips")as GameObject;
			GameObject tips=Instantiate(g.transform.gameObject)as GameObject;
			tips.name=g.name;
			tips.transform.parent=parent;
			tips.layer=8;
			tips.transform.localScale=g.transform.localScale;
			tips.transform.localPosition=g.transform.localPosition;
			tips.transform.FindChild("Gold").GetComponent<UILabel>().text=gold.ToString();
			GoldUseTips goldTips=tips.transform.GetComponent<GoldUseTips>();
			goldTips.saveName=saveName;
			goldTips.yesEventHandler=yesHandler;
			g=null;
			return tips.transform;
		}
		// SendMessage calls the method named yesHandler on every MonoBehaviour of parent's
		// GameObject.
		parent.SendMessage(yesHandler);
		return null;
	}
	/// <summary>
	/// Text variant. It clears isClickScreen before showing the popup. useTipsLayer switches to the
	/// TipsLayer prefab on layer 11 instead of layer 8.
	/// </summary>
	public Transform GoldUseMessageBox(Transform parent,string saveName,int gold,string yesHandler,string text,bool useTipsLayer=false)
	{
		RefreshGoldUseTipTime(saveName);
		if(PlayerPrefs.GetInt(saveName)==0)
		{
			isClickScreen=false;
			string path;
			int layer;
			if(useTipsLayer)
			{
				path="UI/Common/GoldUseTipsTipsLayer";
				layer=11;
			}
			else
			{
				path="UI/Common/GoldUseTips";
				layer=8;
			}
			GameObject g=Resources.Load(path)as GameObject;
			GameObject tips=Instantiate(g.transform.gameObject)as GameObject;
			tips.name=g.name;
			tips.transform.parent=parent;
			tips.layer=layer;
			tips.transform.localScale=g.transform.localScale;
			tips.transform.localPosition=g.transform.localPosition;
			UILabel label=tips.transform.FindChild("Label").GetComponent<UILabel>();
			// Moves the Label to a fixed spot and blanks Label1 and Gold, so only text is shown
			// and the gold argument is not displayed.
			label.transform.localPosition=new Vector3(3,61.5f,0);
			label.text=text;
			tips.transform.FindChild("Label1").GetComponent<UILabel>().text=string.Empty;
			tips.transform.FindChild("Gold").GetComponent<UILabel>().text=string.Empty;
			GoldUseTips goldTips=tips.transform.GetComponent<GoldUseTips>();
			goldTips.saveName=saveName;
			goldTips.yesEventHandler=yesHandler;
			g=null;
			return tips.transform;
		}
		parent.SendMessage(yesHandler);
		return null;
	}
	/// <summary>
	/// Prefixes the localized gold word only when gold&gt;0, then delegates with the localized
	/// title as tx1. gold 0 passes tx2 unchanged.
	/// </summary>
	public Transform GoldUseMessageBox(Transform parent,string saveName,int gold,string yesHandler,string tx2,int scale)
	{
		string text=tx2;
		if(gold>0)
		{
			text=MutliLanguage.GetText("comm_money_gold")+" "+text;
		}
		return GoldUseMessageBox(parent,saveName,gold,yesHandler,MutliLanguage.GetText("comm_use_gold_spend_hint_title"),text,scale);
	}
	/// <summary>
	/// The PlayerPrefs key is the role name plus saveName, so each role on the device keeps its own
	/// reminder state. Role "A" with saveName "Refresh" uses keys "ARefresh" and "ARefresh_Time".
	/// Gold, Label and Label1 are blanked, and the whole message goes into Label2.
	/// </summary>
	public Transform GoldUseMessageBox(Transform parent,string saveName,int gold,string yesHandler,string tx1,string tx2,int scale)
	{
		string roleSaveName=_System.gamedate.GetMainDate().userRoleName+saveName;
		RefreshGoldUseTipTime(roleSaveName);
		if(PlayerPrefs.GetInt(roleSaveName)==0)
		{
			GameObject g=Resources.Load("UI/Common/GoldUseTips")as GameObject;
			GameObject tips=Instantiate(g.transform.gameObject)as GameObject;
			tips.name=g.name;
			tips.transform.parent=parent;
			tips.layer=8;
			tips.transform.localScale=g.transform.localScale;
			tips.transform.localPosition=g.transform.localPosition;
			tips.transform.FindChild("Gold").GetComponent<UILabel>().text=string.Empty;
			tips.transform.FindChild("Label").GetComponent<UILabel>().text=string.Empty;
			tips.transform.FindChild("Label1").GetComponent<UILabel>().text=string.Empty;
			UILabel label=tips.transform.FindChild("Label2").GetComponent<UILabel>();
			string text=string.Empty;
			// The amount is wrapped in an NGUI colour tag. tx1 "Spend", gold 30 and tx2 "to
			// refresh" give "Spend [ff2222]30[-] to refresh". With gold 0 the text is a space
			// followed by tx2.
			if(gold>0)
			{
				text=tx1+" [ff2222]"+gold+"[-]";
			}
			text=text+" "+tx2;
			label.text=text;
			// scale is an int, so the label can only be scaled by whole numbers.
			label.transform.localScale=new Vector3(scale,scale,1);
			GoldUseTips goldTips=tips.transform.GetComponent<GoldUseTips>();
			goldTips.saveName=roleSaveName;
			goldTips.yesEventHandler=yesHandler;
			g=null;
			return tips.transform;
		}
		parent.SendMessage(yesHandler);
		return null;
	}
	/// <summary>
	/// Uses the same role-keyed flag and prefab as the previous overload, but shows tx as it is,
	/// with no gold amount.
	/// </summary>
	public Transform WarmMessageBox(Transform parent,string saveName,string yesHandler,string tx,int scale)
	{
		string roleSaveName=_System.gamedate.GetMainDate().userRoleName+saveName;
		RefreshGoldUseTipTime(roleSaveName);
		if(PlayerPrefs.GetInt(roleSaveName)==0)
		{
			GameObject g=Resources.Load("UI/Common/GoldUseTips")as GameObject;
			GameObject tips=Instantiate(g.transform.gameObject)as GameObject;
			tips.name=g.name;
			tips.transform.parent=parent;
			tips.layer=8;
			tips.transform.localScale=g.transform.localScale;
			tips.transform.localPosition=g.transform.localPosition;
			tips.transform.FindChild("Gold").GetComponent<UILabel>().text=string.Empty;
			tips.transform.FindChild("Label").GetComponent<UILabel>().text=string.Empty;
			tips.transform.FindChild("Label1").GetComponent<UILabel>().text=string.Empty;
			UILabel label=tips.transform.FindChild("Label2").GetComponent<UILabel>();
			label.text=tx;
			label.transform.localScale=new Vector3(scale,scale,1);
			GoldUseTips goldTips=tips.transform.GetComponent<GoldUseTips>();
			goldTips.saveName=roleSaveName;
			goldTips.yesEventHandler=yesHandler;
			g=null;
			return tips.transform;
		}
		parent.SendMessage(yesHandler);
		return null;
	}
	public static void OpenFirstPayTips()
	{
		// The name passed is empty, so CreateAssestUnique skips its existing-child check and names
		// the instance after the prefab.
		CreateAssestUnique("UI/Common/FirstPay",string.Empty,UISystemManager.uiManager.transform,GameLayer.UI);
	}
	/// <summary>
	/// 军团战开启
	/// </summary>
	public void OpenArmywar()
	{
		// Asks the server for the legion war state, clears the stored battle info, and blocks
		// screen clicks.
		_System.netWorld.SendQuestionScenceInfo("LegionWar.getLegionWarState",true,true);
		_System.battle.actionInfo.ClearAllBattleInfo();
		isClickScreen=false;
	}

	//Team fight state, reset when a battle scene is torn down (BattleResourceRecycle).
	public MyTeam myTeam=new MyTeam();

	/// <summary>
	/// Holds the target of the most recent option-box request. Each OptionBox call replaces it, so
	/// only the last request's data is kept for reading when the reply arrives.
	/// </summary>
	public OptionBoxCommon.SaveData OptionBoxSaveData;

    /// <summary>
    /// Records the arguments before sending Friend.getOptionInfo, so the data is in place before
    /// any reply.
    /// </summary>
    public void OptionBox(Transform parent,string name,int userId,int roleId,bool enableVisit)
	{
		OptionBoxSaveData=new OptionBoxCommon.SaveData();
		OptionBoxSaveData.parent=parent;
		OptionBoxSaveData.name=name;
		OptionBoxSaveData.userId=userId;
		OptionBoxSaveData.roleId=roleId;
		OptionBoxSaveData.enableVisit=enableVisit;
		
		Sfs2X.Entities.Data.SFSObject obj=new Sfs2X.Entities.Data.SFSObject();
		obj.PutInt("userId",userId);
		obj.PutInt("roleId",roleId);
		_System.netWorld.Sendqestion("Friend.getOptionInfo",obj,false);
	}
	
	/// <summary>
	/// Returns the text after the first slash, or null when there is none. "Activity/Rank" gives
	/// "Rank", and "a/b/c" gives "b/c".
	/// </summary>
	string GetName(string _name)
	{
		int index=_name.IndexOf("/");
		if(index==-1)
			return null;
		_name = _name.Substring(index+1,_name.Length-index-1);
		return _name;
	}
	IEnumerator black_out(float wait,GameObject _obj)
	{
		yield return new WaitForSeconds(wait);
	}
	/// <summary>
	/// Clears the cached component whose panel name matches deleTran, so its accessor searches
	/// again instead of keeping a reference to the panel about to be destroyed. The battler case
	/// also clears _battleReward. Names without a case, such as Mail or ArmyGroup, keep their
	/// cached reference.
	/// </summary>
	void DeleteLastUI()
	{
		if(deleTran==null)
		{
			return;
		}
		switch(deleTran.name)
		{
		case _mainUI:
			_mainInfo=null;
			break;
		// Goes through the battlerUI setter, which writes _battlerUI.
		case battlerName:
			battlerUI=null;
			_battleReward=null;
			break;
		case _chatName:
			_chat=null;
			break;
		case _bagName:
			_bag=null;
			break;
		case _djtName:
			_djt=null;
			break;
		case _gdName:
			_gd=null;
			break;
		case _sbfName:
			_sbf=null;
			break;
		case _duplicateName:
			_duplicate=null;
			break;
		case _rankingName:
			_ranking=null;
			break;
		case _battleRewardName:
			_battleReward=null;
			break;
		case _xunbaoName:
			_xunbao=null;
			break;
		case _yzName:
			_yz=null;
			break;
		case _taskName:
			_task=null;
			break;
		case _ActiveMissionName:
			_ActiveMission=null;
			break;
		case _AnnouncementName:
			_Announcement=null;
			break;
		case _freshman_bookName:
			_freshman_book=null;
			break;
		case _friendName:
			_friend=null;
			break;
		case _visitName:
			_visit=null;
			break;
		case _visitCompareName:
			_visitCompare=null;
			break;
		case _luckytreeName:
			_luckytree=null;
			break;
		case _freshman_instrustionName:
			_freshman_instrustion=null;
			break;
		case _ArmyBossCallName:
			_armyBosscall=null;
			break;
		case _ArmyBossName:
			_armyBoss=null;
			break;
		case _heroDungeonsName:
			_heroDungeons=null;
			break;
		case _armyWarName:
			_armyWar=null;
			break;
		case _legionResourceWarName:
			_legionResourceWar=null;
			break;
		case _activityName:
			_activity=null;
			break;
		case _worldBossName:
			_worldBoss=null;
			break;
		case _worldBossTipName:
			_worldBossInfo=null;
			break;
		case _SaoDangName:
			_SaoDang=null;
			break;
		case _comBatName:
			_comBat=null;
			break;
		default:
			
			break;
		}
	}
	/// <summary>
	/// 计算现在显示颜色的物体，隐藏其他的de
	/// </summary>
	public bool DeleteObJ()
	{
		if(deleTran==null)
		{
			return false;
		}
		DeleteLastUI();
		Destroy(deleTran.gameObject);
		return	true;
	}
	/// <summary>
	/// 删除载入界面
	/// </summary>
	public void DeleteLoadUI()
	{
		
		if(LoadUI_child==null)
		{
			return;
		}
		if(!GameDate.isNewPlay||LoadUI_child.name=="Loading_atk")
		{
			Destroy(LoadUI_child);
		}
	}
	/// <summary>
	/// Returns the routing table itself, not a copy, so changes by a caller alter later routing.
	/// </summary>
	public Dictionary<string,string> GetUIMessage()
	{
		return UIMessage;
	}
	/// <summary>
	/// 新手流程结束
	/// </summary>
	public void NoviceProcessEnd()
	{
		_System.netWorld.SendQuestionScenceInfo("LuckyTree.getLuckyTreeInfo",true,true);
	}
	/// <summary>
	/// 创建UIName
	/// </summary>
	public void CreateUIName(string _name)
	{
		UISwitchLoading.StartLoading();
		GetCurLoadUI(_name);
	}
	/// <summary>
	/// Maps a routing key to a prefab name under LoadPath. A key is either a module prefix (what
	/// GetUIName returns for most requests) or a full request name that appears in returnName.
	/// </summary>
	Dictionary<string,string> UIMessage=new Dictionary<string, string>();
	/// <summary>
	/// Dictionary.Add throws on a duplicate key, so each key may appear once and this must run only
	/// once, as Start does. Keys are case-sensitive, so "hero" and "Hero" are separate entries.
	/// </summary>
	private void SetUIMessage()
	{
		UIMessage.Add("User",_mainUI);
		UIMessage.Add("Legion",_armyName);
		UIMessage.Add("Dungeons",_duplicateName);
		UIMessage.Add("XunBao",_xunbaoName);
		UIMessage.Add("Challenge",_rankingName);
		UIMessage.Add("Palace",_gdName);
		UIMessage.Add("hero",_djtName);
		UIMessage.Add("Hero",_djtName);
		UIMessage.Add("Blacksmith",_sbfName);
		UIMessage.Add("Jade",_ystName);
		UIMessage.Add("Battle",battlerName);
		UIMessage.Add("Relay",_yzName);
		UIMessage.Add("Challenge.challenge",battlerName);
		UIMessage.Add("Task.getTaskList",_taskName);
		UIMessage.Add("Task.getDailyTaskList","_DayTask");
		UIMessage.Add("Dungeons.attackStrongHold",battlerName);
		UIMessage.Add("Tool",_bagName);
		// Reached by any "Friend." request not listed in returnName, because GetUIName cuts such a
		// request down to "Friend".
		UIMessage.Add(_friendName,_friendName);
		UIMessage.Add("Friend.visitFriend",_visitName);
		UIMessage.Add("Friend.compareHero",_visitCompareName);
		UIMessage.Add("Email",_mailName);
		UIMessage.Add("LuckyTree",_luckytreeName);
		UIMessage.Add("LegionWar",_armyWarName);
		UIMessage.Add(_legionResourceWarName,_legionResourceWarName);


		UIMessage.Add("LegionWar.getLegionWarFightingData",battlerName);
		UIMessage.Add("LegionResourceWar.getLegionResourceWarFightingData",battlerName);
		UIMessage.Add("CampTeamWar.getCampTeamWarFightingData",battlerName);
		UIMessage.Add("HeroQuest.challenge",battlerName);
		UIMessage.Add("EliteQuest.challenge",battlerName);
		UIMessage.Add("BeastQuest.challenge",battlerName);
		UIMessage.Add("FiremountainWar.challenge",battlerName);
		UIMessage.Add("Challenge.getFightReplay",battlerName);
		UIMessage.Add("WorldBoss.getWorldBossInfo",_worldBossName);
		UIMessage.Add("WorldBoss.challageWorldBoss",battlerName);
		UIMessage.Add("Dungeons.attackMaster",battlerName);
		UIMessage.Add("Dungeons.attackHeroDungeons",battlerName);
		UIMessage.Add("Activities",_activityName);
		UIMessage.Add("LegionBoss",_ArmyBossName);
		UIMessage.Add("Battle.show",battlerName);

		UIMessage.Add("LegionBoss.challageLegionBoss",battlerName);
		UIMessage.Add("LegionBoss.callLegionBossInfo",_ArmyBossCallName);
		// Values with a slash are paths in subfolders. GetCurLoadUI checks only the part after the
		// last slash to see whether the panel is already open.
		UIMessage.Add("Challenge.challengeActRule","Activity/Rank_activity_UI");
		UIMessage.Add("WorldBoss.getWorldBossActivityIntro",_worldBossTipName);
		UIMessage.Add("WorldBoss.getWorldBossState",_worldBossTipName);
		UIMessage.Add("Dungeons.getHeroDungeonsPage",_heroDungeonsName);
		UIMessage.Add("Dungeons.attackHeroDungeonsBatch",_heroDungeonsName);

		UIMessage.Add("Dungeons.getStrongHoldClearPage",_SaoDangName);
		UIMessage.Add("Ranking.getRanking",_Common_rankName);
		UIMessage.Add("User.getUserVipPrivilegeInfo","Vip");
		UIMessage.Add("VipShop.getShopItems","VipShop_UI");
		UIMessage.Add("Task.getActiviteTaskList",_ActiveMissionName);
		UIMessage.Add("Palace.challengeConstellation",battlerName);
		UIMessage.Add("Activities.getDungeonRewardActivityIntro","Activity/MoneyGo_UI");
	}

	/// <summary>
	/// Names that GetCurLoadUI uses directly as the prefab name, without a UIMessage lookup.
	/// </summary>
	List<string> SingleInterface=new List<string>();
	private void SetSingleInterface()
	{
		SingleInterface.Add(_bagName);
		SingleInterface.Add(_mailName);
		SingleInterface.Add(_duplicateName);
		SingleInterface.Add(_worldBossTipName);
		SingleInterface.Add("Activity/Rank_activity_UI");
		SingleInterface.Add("Activity/MoneyGo_UI");
		SingleInterface.Add("Story");
		SingleInterface.Add(_yzName);
	}

	/// <summary>
	/// Full request names that GetUIName returns unchanged, so UIMessage can route them apart from
	/// their module. "Challenge.challenge" maps to BattlerUI, while another "Challenge." request
	/// falls back to "Challenge" and _Ranking.
	/// </summary>
	List<string> returnName=new List<string>();
	private void SetreturnName()
	{

		returnName.Add("Challenge.challenge");
		returnName.Add("Task.getDailyTaskList");
		returnName.Add("Dungeons.attackStrongHold");
		returnName.Add("Friend.visitFriend");
		returnName.Add("Friend.compareHero");
		returnName.Add("Friend.getOptionInfo");
		returnName.Add("Friend.sendAddRequest");
		returnName.Add("LuckyTree.getDropDownReward");
		returnName.Add("LuckyTree.getLuckyTreeInfo");
		returnName.Add("WorldBoss.pickupWorldBossDeadReward");
		returnName.Add("LegionWar.getLegionWarFightingData");
		returnName.Add("LegionResourceWar.getLegionResourceWarFightingData");
		returnName.Add("Challenge.getFightReplay");
		returnName.Add("Dungeons.attackMaster");
		returnName.Add("Dungeons.attackHeroDungeons");
		returnName.Add("WorldBoss.challageWorldBoss");
		returnName.Add("Dungeons.showFeastArmyResult");
		returnName.Add("CampTeamWar.getCampTeamWarFightingData");
		returnName.Add("HeroQuest.challenge");
		returnName.Add("EliteQuest.challenge");
		returnName.Add("FiremountainWar.challenge");
		returnName.Add("BeastQuest.challenge");
		returnName.Add("Dungeons.getFeastArmyResult");
		returnName.Add("LegionBoss.callLegionBossInfo");
		returnName.Add("LegionBoss.supplyLegionBossContribution");
		returnName.Add("LegionBoss.getLegionBossState");
		returnName.Add("LegionBoss.callLegionBoss");
		returnName.Add("LegionBoss.challageLegionBoss");
		returnName.Add("Challenge.challengeActRule");
		returnName.Add("WorldBoss.getWorldBossActivityIntro");
		returnName.Add("WorldBoss.getWorldBossState");
		returnName.Add("Dungeons.getHeroDungeonsPage");
		returnName.Add("Dungeons.attackHeroDungeons");

		returnName.Add("Dungeons.attackHeroDungeonsBatch");
		returnName.Add("Dungeons.getStrongHoldClearPage");
		returnName.Add("Dungeons.clearStrongHoldOnce");
		returnName.Add("Dungeons.clearStrongHoldBatch");
		returnName.Add("Task.getDailyTaskActiveReward");
		returnName.Add("Ranking.getRanking");
		returnName.Add("User.createUserRole");
		returnName.Add("WorldBoss.autoChallageWorldBoss");
		returnName.Add("LegionBoss.autoChallageLegionBoss");

		returnName.Add("WorldBoss.getWorldBossInfo");
		returnName.Add("User.loginData");
		returnName.Add("XunBao.getFinalReward");
		returnName.Add("LuckyTree.oneKeyPickUp");
		returnName.Add("Blacksmith.replaceBless");
		returnName.Add("User.getUserVipPrivilegeInfo");
		returnName.Add("VipShop.getShopItems");
		returnName.Add("User.getUserRoleContryInfo");
		returnName.Add("Task.getActiviteTaskList");
		returnName.Add("Task.getTaskList");
		returnName.Add("Palace.challengeConstellation");
		returnName.Add("Activities.getDungeonRewardActivityIntro");
		returnName.Add("hero.getHeroList");

	}
	/// <summary>
	/// 根据url获得Ui名字
	/// </summary>
	/// <returns>The UIN ame.</returns>
	/// <param name="_name">_name</param>
	public string GetUIName(string _name)
	{
		if(returnName.Contains(_name))
			return _name;
		int index=_name.IndexOf(".");
		if(index==-1)
			return string.Empty;
		_name=_name.Substring(0,index);
		return _name;
	}
	public void ShowBattler()
	{
		GetLoadUI(battlerName);
	}
	/// <summary>
	/// Ignores null so callers can pass an optional object without checking it.
	/// </summary>
	public void DestroyResources(GameObject _obj)
	{
		if(_obj==null)
			return;
		Destroy(_obj);
	}
	/// <summary>
	/// Frees assets no longer referenced by loaded objects, then forces a managed collection.
	/// </summary>
	public void ReleaseAsset()
	{
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
	






	
	#region UI
	/// <summary>
	/// Accessor pattern for this region. When the cache is null, the getter searches the direct
	/// children of onself for the panel's name constant and caches that component, returning null
	/// if no such child exists. onself is assigned in Start, so reading an accessor before Start
	/// throws. The setters let StartShowUI and DeleteLastUI fill or clear the cache.
	/// </summary>
	BattlerUI _battlerUI;
	public BattlerUI battlerUI
	{
		get{
			if(_battlerUI==null)
			{
				Transform tran=onself.FindChild(battlerName);
				if(tran!=null)
					_battlerUI=tran.GetComponent<BattlerUI>();
			}
			return _battlerUI;
		}
		set{
			_battlerUI=value;
		}
	}
	ChatManager _chat;
	/// <summary>
	/// Same lookup, but a missing panel is also logged as an error.
	/// </summary>
	public ChatManager chatUI
	{
		get{
			if(_chat==null)
			{
				Transform tran=onself.FindChild(_chatName);
				if(tran!=null)
					_chat=tran.GetComponent<ChatManager>();
				else
				{
					Debug.LogError("---find child is nul to chatUI---");
				}
			}
			return _chat;
		}
		set{
			_chat=value;
		}
	}

	BagManager _bag;
	public BagManager bagUI
	{
		get{
			if(_bag==null)
			{
				Transform tran=onself.FindChild(_bagName);
				if(tran!=null)
					_bag=tran.GetComponent<BagManager>();
				else
				{
					Debug.LogError("---find child is nul to chatUI---");
				}
			}
			return _bag;
		}
		set{
			_bag=value;
		}
	}


	FriendManager _friend;
	public FriendManager friendUI
	{
		get{
			if(_friend==null)
			{
				Transform tran=onself.FindChild(_friendName);
				if(tran!=null)
					_friend=tran.GetComponent<FriendManager>();
			}
			return _friend;
		}
		set{
			_friend=value;
		}
	}


	VisitManager _visit;
	public VisitManager visitUI
	{
		get{
			if(_visit==null)
			{
				Transform tran=onself.FindChild(_visitName);
				if(tran!=null)
					_visit=tran.GetComponent<VisitManager>();
			}
			return _visit;
		}
		set{
			_visit=value;
		}
	}


	VisitCompareManager _visitCompare;
	public VisitCompareManager visitCompareUI
	{
		get{
			if(_visitCompare==null)
			{
				Transform tran=onself.FindChild(_visitCompareName);
				if(tran!=null)
					_visitCompare=tran.GetComponent<VisitCompareManager>();
			}
			return _visitCompare;
		}
		set{
			_visitCompare=value;
		}
	}

	MailManager _mail;
	public MailManager mailUI
	{
		get{
			if(_mail==null)
			{
				Transform tran=onself.FindChild(_mailName);

				if(tran!=null)
					_mail=tran.GetComponent<MailManager>();
				else
				{
					Debug.LogError("---find child is nul to mailUI---");
				}
			}
			return _mail;
		}
		set{
			_mail=value;
		}
	}
	DJTManeger _djt;
	public DJTManeger djtUI
	{
		get{
			if(_djt==null)
			{
				Transform tran=onself.FindChild(_djtName);
				if(tran!=null)
					_djt=tran.GetComponent<DJTManeger>();
			}
			return _djt;
		}
		set{
			_djt=value;
		}
	}


	Main_Info _mainInfo;
	/// <summary>
	/// Read-only; only StartShowUI and DeleteLastUI write _mainInfo.
	/// </summary>
	public Main_Info mainInfo
	{
		get{
			if(_mainInfo==null)
			{
				Transform tran=onself.FindChild(_mainUI);
				if(tran!=null)
					_mainInfo=tran.GetComponent<Main_Info>();
			}
			return _mainInfo;
		}
	}

	GDManager _gd;
	public GDManager gdUI
	{
		get{
			if(_gd==null)
			{
				Transform tran=onself.FindChild(_gdName);
				if(tran!=null)
					_gd=tran.GetComponent<GDManager>();
			}
			return _gd;
		}
		set{
			_gd=value;
		}
	}
	SBFManager _sbf;
	public SBFManager sbfUI
	{
		get{
			if(_sbf==null)
			{
				Transform tran=onself.FindChild(_sbfName);
				if(tran!=null)
					_sbf=tran.GetComponent<SBFManager>();
			}
			return _sbf;
		}
		set{
			_sbf=value;
		}
	}

	Duplicate _duplicate;
	public Duplicate duplicate
	{
		get{
			if(_duplicate==null)
			{
				Transform tran=onself.FindChild(_duplicateName);
				if(tran!=null)
					_duplicate=tran.GetComponent<Duplicate>();
			}
			return _duplicate;
		}
		set{
			_duplicate=value;
		}
	}
	RankManager _ranking;
	public RankManager rankingUI
	{
		get{
			if(_ranking==null)
			{
				Transform tran=onself.FindChild(_rankingName);
				if(tran!=null)
					_ranking=tran.GetComponent<RankManager>();
			}
			return _ranking;
		}
		set{
			_ranking=value;
		}
	}

	public void LoadDuplicate()
	{
		GetLoadUI(_duplicateName);
	}
	ArmyGroup _army;
	public ArmyGroup army
	{
		get{
			if(_army==null)
			{
				Transform tran=onself.FindChild(_armyName);
				if(tran!=null)
					_army=tran.GetComponent<ArmyGroup>();
			}
			return _army;
		}
		set{
			_army=value;
		}
	}
	BattleRewardManager _battleReward;
	public BattleRewardManager battleReward
	{
		get{
			if(_battleReward==null)
			{
				Transform tran=onself.FindChild(_battleRewardName);
				if(tran!=null)
					_battleReward=tran.GetComponent<BattleRewardManager>();
			}
			return _battleReward;
		}
		set{
			_battleReward=value;
		}
	}
	XBManager _xunbao;
	public XBManager xunbaoUI
	{
		get{
			if(_xunbao==null)
			{
				Transform tran=onself.FindChild(_xunbaoName);
				if(tran!=null)
					_xunbao=tran.GetComponent<XBManager>();
			}
			return _xunbao;
		}
		set{
			_xunbao=value;
		}
	}

	YZManager _yz;
	public YZManager yzUI
	{
		get{
			if(_yz==null)
			{
				Transform tran=onself.FindChild(_yzName);
				if(tran!=null)
					_yz=tran.GetComponent<YZManager>();
			}
			return _yz;
		}
		set{
			_yz=value;
		}
	}
	TaskManager _task;
	public TaskManager taskUI
	{
		get{
			if(_task==null)
			{
				Transform tran=onself.FindChild(_taskName);
				if(tran!=null)
					_task=tran.GetComponent<TaskManager>();
			}
			return _task;
		}
		set{
			_task=value;
		}
	}
	ActiveMissionManager _ActiveMission;
	public ActiveMissionManager ActiveMissionUI
	{
		get{
			if(_ActiveMission==null)
			{
				Transform tran=onself.FindChild(_ActiveMissionName);
				if(tran!=null)
					_ActiveMission=tran.GetComponent<ActiveMissionManager>();
			}
			return _ActiveMission;
		}
		set{
			_ActiveMission=value;
		}
	}
	AnnouncementManager _Announcement;
	public AnnouncementManager AnnouncementUI
	{
		get{
			if(_Announcement==null)
			{
				Transform tran=onself.FindChild(_AnnouncementName);
				if(tran!=null)
					_Announcement=tran.GetComponent<AnnouncementManager>();
			}
			return _Announcement;
		}
		set{
			_Announcement=value;
		}
	}
	FreshManBookManager _freshman_book;
	public FreshManBookManager freshman_bookUI
	{
		get{
			if(_freshman_book==null)
			{
				Transform tran=onself.FindChild(_freshman_bookName);
				if(tran!=null)
					_freshman_book=tran.GetComponent<FreshManBookManager>();
			}
			return _freshman_book;
		}
		set{
			_freshman_book=value;
		}
	}

	LuckyTreeManager _luckytree;
	public LuckyTreeManager lucktree
	{
		get{
			if(_luckytree==null)
			{
				Transform tran=onself.FindChild(_luckytreeName);
				if(tran!=null)
					_luckytree=tran.GetComponent<LuckyTreeManager>();
			}
			return _luckytree;
		}
		set{
			_luckytree=value;
		}
	}

	freshman_instrustion _freshman_instrustion;
	public freshman_instrustion freshman_instrustionUI
	{
		get{
			if(_freshman_instrustion==null)
			{
				Transform tran=onself.FindChild(_freshman_instrustionName);
				if(tran!=null)
					_freshman_instrustion=tran.GetComponent<freshman_instrustion>();
			}
			return _freshman_instrustion;
		}
		set{
			_freshman_instrustion = value;
		}
	}


	ComBat _comBat;
	public ComBat combat
	{
		get{
			if(_comBat==null)
			{
				Transform tran=onself.FindChild(_comBatName);
				if(tran!=null)
					_comBat=tran.GetComponent<ComBat>();
			}
			return _comBat;
		}
		set{
			_comBat=value;
		}
	}
	
	//军团战
	public bool m_haveResultTips = false;
	ArmywarManager _armyWar;
	public ArmywarManager armyWar
	{
		get{
			if(_armyWar==null)
			{
				Transform tran=onself.FindChild(_armyWarName);
				if(tran!=null)
					_armyWar=tran.GetComponent<ArmywarManager>();
			}
			return _armyWar;
		}
		set{
			_armyWar=value;
		}
	}

	LegionResourceWarManager _legionResourceWar;
	public LegionResourceWarManager legionResourceWar
	{
		get{
			if(_legionResourceWar==null)
			{
				Transform tran=onself.FindChild(_legionResourceWarName);
				if(tran!=null)
					_legionResourceWar=tran.GetComponent<LegionResourceWarManager>();
			}
			return _legionResourceWar;
		}
		set{
			_legionResourceWar=value;
		}
	}

	public WorldBossManager _worldBoss;

	public WorldBossManager worldBoss
	{
		get{
			if(_worldBoss==null)
			{
				Transform tran=onself.FindChild(_worldBossName);
				if(tran!=null)
					_worldBoss=tran.GetComponent<WorldBossManager>();
			}
			return _worldBoss;
		}
		set{
			_worldBoss=value;
		}
	}
	public Activity_Manager _activity;

	public Activity_Manager activity
	{
		get{
			if(_activity==null)
			{
				Transform tran=onself.FindChild(_activityName);
				if(tran!=null)
					_activity=tran.GetComponent<Activity_Manager>();
			}
			return _activity;
		}
		set{
			_activity=value;
		}
	}
	ArmyBossInfo _armyBoss;

	public ArmyBossInfo armyBossInfo
	{
		get{
			if(_armyBoss==null)
			{
				Transform tran=onself.FindChild(_ArmyBossName);
				if(tran!=null)
					_armyBoss=tran.GetComponent<ArmyBossInfo>();
			}
			return _armyBoss;
		}
		set{
			_armyBoss=value;
		}
	}

	ArmyBossCall _armyBosscall;
	public ArmyBossCall armyBosscall
	{
		get{
			if(_armyBosscall==null)
			{
				Transform tran=onself.FindChild(_ArmyBossCallName);
				if(tran!=null)
					_armyBosscall=tran.GetComponent<ArmyBossCall>();
			}
			return _armyBosscall;
		}
		set{
			_armyBosscall=value;
		}
	}

	WorldBossTip  _worldBossInfo;

	/// <summary>
	/// Unlike the other accessors it never searches for the panel. It is non-null only after
	/// StartShowUI creates WorldBossTip or a caller assigns it, and DeleteLastUI clears it.
	/// </summary>
	public WorldBossTip worldBossTip
	{
		get{
			return _worldBossInfo;
		}
		set{
			_worldBossInfo=value;
		}
	}

	DupHeroManager _heroDungeons;

	public DupHeroManager heroDungeons
	{
		get{
			if(_heroDungeons==null)
			{
				Transform tran=onself.FindChild(_heroDungeonsName);
				if(tran!=null)
					_heroDungeons=tran.GetComponent<DupHeroManager>();
			}
			return _heroDungeons;
		}
		set{
			_heroDungeons=value;
		}
	}

	SaoDang _SaoDang;

	public SaoDang SaoDang
	{
		get{
			if(_SaoDang==null)
			{
				Transform tran=onself.FindChild(_SaoDangName);
				if(tran!=null)
					_SaoDang=tran.GetComponent<SaoDang>();
			}
			return _SaoDang;
		}
		set{
			_SaoDang=value;
		}
	}


	Common_rank _Common_rank;

	public Common_rank Common_rank
	{
		get{
			if(_Common_rank==null)
			{
				Transform tran=onself.FindChild(_Common_rankName);
				if(tran!=null)
					_Common_rank=tran.GetComponent<Common_rank>();
			}
			return _Common_rank;
		}
		set{
			_Common_rank=value;
		}
	}

	YSTManager _yst;
	public YSTManager ystUI
	{
		get{
			if(_yst==null)
			{
				Transform tran=onself.FindChild(_ystName);
				if(tran!=null)
					_yst=tran.GetComponent<YSTManager>();
			}
			return _yst;
		}
		set{
			_yst=value;
		}
	}

	SearchHeroManager _searchhero;
	public SearchHeroManager searchheroUI
	{
		get{
			if(_searchhero==null)
			{
				Transform tran=onself.FindChild(_searchheroName);
				if(tran!=null)
					_searchhero=tran.GetComponent<SearchHeroManager>();
			}
			return _searchhero;
		}
		set{
			_searchhero=value;
		}
	}


	GamblingManager _gambling;
	public GamblingManager GamblingUI
	{
		get{
			if(_gambling==null)
			{
				Transform tran=onself.FindChild(_GamblingName);
				if(tran!=null)
					_gambling=tran.GetComponent<GamblingManager>();
			}
			return _gambling;
		}
		set{
			_gambling=value;
		}
	}
	#endregion

	/// <summary>
	/// Logs every non-empty key of an SFS object with a marker suffix, for inspecting server
	/// replies.
	/// </summary>
	public static void debug_object(Sfs2X.Entities.Data.ISFSObject result)
	{

		foreach(string s in result.GetKeys())
		{
			if(s!=string.Empty)
			{
				Debug.Log(s+"___");
			}
		}
	}

	/// <summary>
	/// Registers name as "pulse not yet played". Existing entries keep their state.
	/// </summary>
	public void AddNewShow(string name)
	{
		if(newiconshow.ContainsKey(name))
			return;
		newiconshow.Add(name,false);
	}

	/// <summary>
	/// Maps an icon name to whether its pulse has already played.
	/// </summary>
	Dictionary<string,bool> newiconshow=new Dictionary<string, bool>();

	/// <summary>
	/// Returns true only for a registered name whose pulse has not played. After AddNewShow("Bag")
	/// it returns true; after icon_jump for "Bag" it returns false; for a name that was never
	/// registered it returns false.
	/// </summary>
	public bool GetKey(string name)
	{
		if(newiconshow.ContainsKey(name))
		{
			if(newiconshow[name])
				return false;
			else
				return true;
		}
		return false;
	}
	public void Set_NewIcon(Transform tran,string name)
	{
		float speed=0.01f;
		float scale=0.015f;
		StartCoroutine(icon_jump(tran,speed,scale,name));
	}
	/// <summary>
	/// Adds a TweenScale that ping-pongs between the current scale and 1.25 times x and y every 0.5
	/// s, marks the name as played, and after 5 s disables the tween and restores the scale.
	/// (1,1,1) pulses to (1.25,1.25,1). The component stays on the object, disabled.
	/// </summary>
	IEnumerator icon_jump(Transform tran,float speed,float sc,string name)
	{
		Debug.LogWarning("asdf");
		if (tran==null)
		{
			yield break;
		}
		Debug.LogWarning("asdf");
		Vector3 pos=tran.localScale;

		TweenScale t=tran.gameObject.AddComponent<TweenScale>();
		t.enabled=false;
		t.style=UITweener.Style.PingPong;
		t.duration=0.5f;
		t.from=pos;
		t.to=new Vector3(pos.x*1.25f,pos.y*1.25f,pos.z);
		t.enabled=true;
		newiconshow[name]=true;
		yield return new WaitForSeconds(5);
		// The icon may be destroyed during the wait; Unity's null check then skips the restore.
		if(tran!=null)
		{
			t.enabled=false;
			tran.localScale=pos;
		}

	}
	void Awake()
	{

	}
	/// <summary>
	/// 顿卡
	/// </summary>
	public void ShakScreen()
	{
		Camera cam=UISystemManager.Instance.GetComponent<UIComponentMoveManager>()._camera;
		StartCoroutine(Shak(true,cam));
	}
	/// <summary>
	/// With shak true it sets the orthographic size to 80% of MyScreenSize, waits 0.1 s, then
	/// starts a second run with false that restores MyScreenSize. MyScreenSize 1.0 goes to 0.8 and
	/// back to 1.0. A smaller orthographic size zooms in.
	/// </summary>
	IEnumerator Shak(bool shak,Camera cam)
	{
		if(shak)
		{
			Debug.LogWarning(UIComponentMoveManager.MyScreenSize*0.8f);
			cam.orthographicSize=UIComponentMoveManager.MyScreenSize*0.8f;

		}
		else
		{
			cam.orthographicSize=UIComponentMoveManager.MyScreenSize;
		}

		yield return new WaitForSeconds(0.1f);

		if(shak)
		{
			StartCoroutine(Shak(false,cam));
		}

	}
	/// <summary>
	/// 军团资源战开启战斗
	/// </summary>
	public void OpenLegionResourceWar()
	{
		// Same three steps as OpenArmywar, but requests the legion resource war state.
		_System.netWorld.SendQuestionScenceInfo("LegionResourceWar.getLegionResourceWarState",true,true);
		_System.battle.actionInfo.ClearAllBattleInfo();
		UIManager.isClickScreen=false;

	}

}
