/*
 * Turns server replies for the elite trial, the monster trial, legion and world bosses, hero
 * recruiting, soul refining, inheritance and training into UI updates and parsed data objects. The
 * Set_ElitQuest, Set_MonsterQuest and SetLegionBoss switches pick a handler by message name, and
 * the trial handlers pick a screen by the reply's "state" value. Most screen handlers look for a
 * panel by name under the UIManager transform and then either create it or refresh it. The parsing
 * helpers getb_item, get_eqment_info, getnum_percent and GetHeroDate turn nested ISFSObject data
 * into CitemInfo and CHero objects for the other handlers.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using Sfs2X.Logging;

public partial class NetWorld : MonoBehaviour {
	
	private void set_hero_rank(ISFSObject result)
	{
		UIManager uiManager = UISystemManager.uiManager;
		// Expects the rank panel to be open already; the result goes straight to its Set_ui.
		Transform rank_transform = uiManager.transform.FindChild("Hero_ChallengeRank");
		rank_transform.GetComponent<Hero_ChallengeRank>().Set_ui(result);
	}

	private void Set_ElitQuest(string msg, ISFSObject result)
	{
		// Message names with no case here are ignored without any log.
		switch (msg)
		{
			//相关的
			case "EliteQuest.getMainData":
			// Starting a new challenge and choosing a hero share the main-data path, because the
			// reply's "state" decides which elite screen is shown.
			case "EliteQuest.startNewChallenge":
			case "EliteQuest.chooseHero":
				Set_ElitMainUI (result);
				break;
			case "EliteQuest.challenge":
				Set_ElitBattle (result);
				break;
			case "EliteQuest.setFormation":
				EliteSaveBuzhen (result);
				break;
			case "EliteQuest.challengeJump":
				EliteJumpBattle (result);
				break;
		}
	}

	//返回精英试练内容
	private void Set_ElitMainUI(ISFSObject result)
	{
		int state = result.GetInt ("state");//获得精英试练状态
		UIManager uiManager = UISystemManager.uiManager;
		// State 1 opens the start screen, 2 the stage screen and 3 the hero choose screen; any
		// other value does nothing.
		switch (state)
		{
			case 1:
				SetElitStartUI(result);
				break;
			case 2:
				SetChooseElitUI(result);
				break;
			case 3:
				SetHeroJoinElitUI(result);
				break;
		}
	}
	private void SetElitStartUI(ISFSObject result)
	{
		UIManager uiManager = UISystemManager.uiManager;
		// The start screen is built only when it is absent, so a second reply while it is open
		// does not refresh it.
		if (uiManager.transform.FindChild("Elite_Challenge") == null)
		{
			// Other panels are cleared before the new one is created, and deleTran is then set to
			// the new panel.
			uiManager.DeleteObJ();//先删除其他界面
			uiManager.jump_ui = "elite_challenge";
			Transform elite_transform = UIManager.CreateAssestUnique("UI/Elite_Challenge", "Elite_Challenge", uiManager.transform, GameLayer.UI);
			uiManager.deleTran = elite_transform;
			elite_transform.GetComponent<Elite_Challenge>().Set_ui(result);
		}
	}

	private void SetChooseElitUI(ISFSObject result)
	{
		UIManager uiManager = UISystemManager.uiManager;
		// Unlike the start and choose screens, an open stage screen is refreshed in place instead
		// of being ignored.
		if (uiManager.transform.FindChild("Elite_ChallengeStage") == null)
		{
			uiManager.DeleteObJ();//先删除其他界面
			uiManager.jump_ui = "elite_challenge";
			Transform elite_transform = UIManager.CreateAssestUnique("UI/Elite_Challenge/Elite_ChallengeStage", "Elite_ChallengeStage", uiManager.transform, GameLayer.UI);
			uiManager.deleTran = elite_transform;
			elite_transform.GetComponent<Elite_ChallengeStage>().Set_ui(result);
		}
		else
		{
			uiManager.transform.FindChild("Elite_ChallengeStage").GetComponent<Elite_ChallengeStage>().Set_ui(result);
		}
	}

	private void SetHeroJoinElitUI(ISFSObject result)
	{
		UIManager uiManager = UISystemManager.uiManager;
		// As with the start screen, an already open choose screen is left as it is.
		if (uiManager.transform.FindChild("Elite_ChallengeChoose") == null)
		{
			uiManager.DeleteObJ();//先删除其他界面
			uiManager.jump_ui = "elite_challenge";
			Transform elite_transform = UIManager.CreateAssestUnique("UI/Elite_Challenge/Elite_ChallengeChoose", "Elite_ChallengeChoose", uiManager.transform, GameLayer.UI);
			uiManager.deleTran = elite_transform;
			elite_transform.GetComponent<Elite_ChallengeChoose>().Set_ui(result);
		}
	}
	
	//返回精英试练战斗信息，存入里面
	private void Set_ElitBattle(ISFSObject result)
	{
		bool isWin = result.GetBool ("battleResult");
		ISFSObject battleData = result.GetSFSObject ("battlemsg");
		// The battle coroutine is started only when "battlemsg" has at least one entry, and it
		// gets the whole reply, not just the battle part.
		if (battleData.Size() > 0)
		{
			//turn on battle
			StartCoroutine (SetBattle (result));
		}
	}
	//返回接口保存信息表
	private void EliteSaveBuzhen(ISFSObject result)
	{
		var elit_ui = UISystemManager.uiManager.transform;
		// The formation reply can only be shown on the stage screen; without it, the handler logs
		// and returns before the confirmation message.
		if (elit_ui.transform.FindChild("Elite_ChallengeStage") == null)
		{
			Debug.Log ("找不到精英試煉界面");
			return;
		}
		elit_ui.transform.FindChild("Elite_ChallengeStage").GetComponent<Elite_ChallengeStage>().SetHeroBuzhen(result.GetIntArray("formation"));
		UISystemManager.uiManager.Load_Tx_Warming (MutliLanguage.GetText ("Elite_Challenge_Warmming3"), 1);
	}
	
	private void EliteJumpBattle(ISFSObject result)
	{
		UIManager uiManager = UISystemManager.uiManager;
		if (uiManager.transform.FindChild("Elite_ChallengeStage") == null)
		{
			Debug.LogWarning("找不到精英试炼界面");
		}
		else
		{
			Elite_ChallengeStage elitStage = uiManager.transform.FindChild("Elite_ChallengeStage").GetComponent<Elite_ChallengeStage>();
		}

		// A win with a random drop shows one message, and a win without a drop shows another and
		// plays a sound effect; a loss shows a third message with a different display argument.
		bool isWin = result.GetBool ("battleResult");
		bool isRandomSuccess = result.GetBool ("getRandomDrop");

		//战斗成功
		if (isWin)
		{
			if (isRandomSuccess)
			{
				UISystemManager.uiManager.Load_Tx_Warming (MutliLanguage.GetText ("Elite_Challenge_Warmming4", "[00aeef]"), 1);
			}
			else
			{
				UISystemManager.uiManager.Load_Tx_Warming (MutliLanguage.GetText ("Elite_Challenge_Warmming5"), 1);
				_System.music_manager.Play_effect(music_name.littlegood, 1f,music_name.none);
			}
		}
		//战斗失败
		else
		{
			UISystemManager.uiManager.Load_Tx_Warming (MutliLanguage.GetText ("Elite_Challenge_Warmming6"), 2);
		}
		// The nested "viewData" object is sent back through Set_ElitMainUI, so the stage screen is
		// rebuilt or refreshed from the state that follows the skipped battle.
		ISFSObject resultDatas = result.GetSFSObject("viewData");
		Set_ElitMainUI(resultDatas);
	}


	//返回魔物試練服務器資料
	private void Set_MonsterQuest(string msg, ISFSObject result)
	{
		switch (msg)
		{
				//相关的
			case "BeastQuest.getMainData":
			// As on the elite side, both messages go through the "state" router.
			case "BeastQuest.startNewChallenge":
				Set_MonsterMainUI (result);
				break;
			case "BeastQuest.challenge":
				Set_MonsterBattle (result);
				break;
			case "BeastQuest.getReward":
				// The reply body is not read here; the open reward panel handles the claim on its
				// own.
				GetMonsterReward ();//领取奖励
				break;
			case "BeastQuest.challengeWithoutFightRecord":
				MonsterJumpBattle (result);
				break;
		}
	}
	
	//返回魔物試練內容
	private void Set_MonsterMainUI(ISFSObject result)
	{
		int state = result.GetInt ("state");//获得魔物試練状态
		UIManager uiManager = UISystemManager.uiManager;
		// State 1 opens the monster start screen, 2 the stage screen and 3 the reward screen;
		// other values are ignored.
		switch (state)
		{
			case 1:
				Set_MonsterStartUI(result);
				break;
			case 2:
				Set_MonsterStageUI(result);
				break;
			case 3:
				SetMonsterRewardUI(result);
				break;
		}
	}
	private void Set_MonsterStartUI(ISFSObject result)
	{
		UIManager uiManager = UISystemManager.uiManager;
		if (uiManager.transform.FindChild("Monster_Challenge") == null)
		{
			uiManager.DeleteObJ();//先删除其他界面
			uiManager.jump_ui = "monster_challenge";
			Transform monster_transform = UIManager.CreateAssestUnique("UI/Monster_Challenge", "Monster_Challenge", uiManager.transform, GameLayer.UI);
			uiManager.deleTran = monster_transform;
			monster_transform.GetComponent<Monster_Challenge>().Set_ui(result);
		}
	}
	
	private void Set_MonsterStageUI(ISFSObject result)
	{
		UIManager uiManager = UISystemManager.uiManager;
		// The stage screen is the only monster screen refreshed in place when it is already open.
		if (uiManager.transform.FindChild("Monster_ChallengeStage") == null)
		{
			uiManager.DeleteObJ();//先删除其他界面
			uiManager.jump_ui = "monster_challenge";
			Transform monster_transform = UIManager.CreateAssestUnique("UI/Monster_Challenge/Monster_ChallengeStage", "Monster_ChallengeStage", uiManager.transform, GameLayer.UI);
			uiManager.deleTran = monster_transform;
			monster_transform.GetComponent<Monster_ChallengeStage>().setUI(result);
		}
		else
		{
			uiManager.transform.FindChild("Monster_ChallengeStage").GetComponent<Monster_ChallengeStage>().setUI(result);
		}
	}

	private void SetMonsterRewardUI(ISFSObject result)
	{
		UIManager uiManager = UISystemManager.uiManager;
		// An open reward screen is not rebuilt by a repeated state 3 reply.
		if (uiManager.transform.FindChild("Monster_ChallengeReward") == null)
		{
			uiManager.DeleteObJ();//先删除其他界面
			uiManager.jump_ui = "monster_challenge";
			Transform monsterR_transform = UIManager.CreateAssestUnique("UI/Monster_Challenge/Monster_ChallengeReward", "Monster_ChallengeReward", uiManager.transform, GameLayer.UI);
			uiManager.deleTran = monsterR_transform;
			monsterR_transform.GetComponent<Monster_ChallengeReward>().setUI(result);
		}
	}

	//领取奖励
	private void GetMonsterReward()
	{
		UIManager uiManager = UISystemManager.uiManager;
		// Without an open reward panel the claim is logged and dropped.
		if (uiManager.transform.FindChild("Monster_ChallengeReward") == null)
		{
			Debug.Log("找不到領取獎勵界面");
			return;
		}
		uiManager.transform.FindChild("Monster_ChallengeReward").GetComponent<Monster_ChallengeReward>().GetReward();
	}
	
	//返回魔物試練战斗信息，存入里面
	private void Set_MonsterBattle(ISFSObject result)
	{
		bool isWin = result.GetBool ("battleResult");
		ISFSObject battleData = result.GetSFSObject ("battlemsg");
		// The battle scene starts only when the reply has battle data; an empty "battlemsg" leaves
		// the UI as it is.
		if (battleData.Size() > 0)
		{
			//打开战斗
			StartCoroutine (SetBattle (result));
		}
	}
	
	private void MonsterJumpBattle(ISFSObject result)
	{
		UIManager uiManager = UISystemManager.uiManager;
		if (uiManager.transform.FindChild("Monster_ChallengeStage") == null)
		{
			Debug.LogWarning("找不到精英试炼界面");
		}
		else
		{
			Monster_ChallengeStage monsterStage = uiManager.transform.FindChild("Monster_ChallengeStage").GetComponent<Monster_ChallengeStage>();
		}

		// Unlike the elite skip, there is no random-drop branch: a win shows one message with a
		// sound, a loss another.
		bool isWin = result.GetBool ("battleResult");
		
		//战斗成功
		if (isWin)
		{
			UISystemManager.uiManager.Load_Tx_Warming (MutliLanguage.GetText ("Monster_Challenge_Warmming2"), 1);
			_System.music_manager.Play_effect(music_name.littlegood, 1f,music_name.none);
		}
		//战斗失败
		else
		{
			UISystemManager.uiManager.Load_Tx_Warming (MutliLanguage.GetText ("Monster_Challenge_Warmming3"), 2);
		}
		// The next trial state comes from "s_nextMainData" and goes back through the state router.
		ISFSObject resultDatas = result.GetSFSObject("s_nextMainData");
		Set_MonsterMainUI(resultDatas);
	}

	/// <summary>
	/// Waits one second before it shows the tooltips, so it must run as a coroutine.
	/// </summary>
	private IEnumerator Open_activity(ISFSObject result)
	{
		ISFSArray list = result.GetSFSArray ("rewardToolTips");
		
		int count = list.Count;
		// The tooltip count is read before the wait, so the loop shows the entries present when
		// the coroutine started.
		yield return new WaitForSeconds(1f);
		for (int i=0; i<count; i++)
		{
			string tx = list.GetUtfString (i);
			UISystemManager.uiManager.Load_Tx_Warming (tx, 1);
		}
	}

	/// <summary>
	/// Shows the same tooltips as Open_activity but with no delay; yield break only makes it usable
	/// with StartCoroutine.
	/// </summary>
	private IEnumerator Upgrade_activity(ISFSObject result)
	{
		ISFSArray list = result.GetSFSArray ("rewardToolTips");
		
		int count = list.Count;
		for (int i=0; i<count; i++)
		{
			string tx = list.GetUtfString (i);
			UISystemManager.uiManager.Load_Tx_Warming (tx, 1);
		}
		yield break;
	}

	//军团BOSS相关处理
	private void SetLegionBoss(string msg, ISFSObject result)
	{
		switch (msg)
		{
			case "LegionBoss.getLegionBossInfo":
				UISystemManager.uiManager.armyBossInfo.SetgetLegionBossInfo (result);
				break;
			case "LegionBoss.callLegionBossInfo":
				UISystemManager.uiManager.armyBosscall.SetcallLegionBossInfo (result);
				break;
			case "LegionBoss.getLegionBossState":
				// Boss states 0, 1 and 3 ask for the summon info, state 2 asks for the fight info,
				// and any other state sends no request.
				int iState = result.GetInt("legionBossState");
				switch(iState){
				case 0:
				case 1:
				case 3:
					// g_bNotCloseOnce is set to 2 before each follow-up request so that the
					// loading switcher can read it; both branches set it the same way.
					UISwitchLoading.g_bNotCloseOnce = 2;
					SendQuestionScenceInfo("LegionBoss.callLegionBossInfo", true, false);
					break;
				case 2:
					UISwitchLoading.g_bNotCloseOnce = 2;
					SendQuestionScenceInfo("LegionBoss.getLegionBossInfo", true, true);
					break;
				}
				break;
			case "LegionBoss.callLegionBoss":
				UISystemManager.uiManager.armyBosscall.SetcallLegionBoss (result);
				break;
			case "LegionBoss.useMyLegionBossAdditional":
				UISystemManager.uiManager.armyBossInfo.SetuseMyLegionBossAdditional (result);
				break;
			case "LegionBoss.challageLegionBoss":
				// jump_ui and the boss click flag are set before the battle coroutine starts.
				UISystemManager.uiManager.jump_ui = "challageLegion";
				ScenceManager.isClickBossBattle = false;
				StartCoroutine (SetBattle (result));
				break;
			case "LegionBoss.supplyLegionBossContribution":
				UISystemManager.uiManager.armyBosscall.SetsupplyLegionBossContribution (result);
				break;
			case "LegionBoss.accelerateLegionBossChallageCooldownTime":
				UISystemManager.uiManager.armyBossInfo.SetaccelerateLegionBossChallageCooldownTime (result);
				break;
			case "LegionBoss.autoChallageLegionBoss":
				auto_legionboss (result);
				break;
		}
	}

	private void SetchallageWorldBoss(ISFSObject result)
	{
		//打开战斗
		UISystemManager.uiManager.jump_ui = "challageWorld";
		// The role model shown in the battle view is destroyed before the world boss battle
		// coroutine starts.
		_System.battle.showRole.DestroyShoeRoleMod();
		StartCoroutine (SetBattle (result));
	}

	private void auto_boss(ISFSObject result)
	{
		// An error tip is shown whenever the string is not empty, even when auto challenge goes on
		// afterwards.
		string isOverMax = result.GetUtfString ("errorTips");
		if (isOverMax != string.Empty)
		{
			UISystemManager.uiManager.Load_Tx_Warming (isOverMax, 2);
		}
		bool isauto_limit = result.GetBool ("isAutoChallage");
		// When the server reports no auto challenge, the static world boss lock is cleared and no
		// timer is started.
		if (isauto_limit == false)
		{
			UIManager.worldboss_lock = false;
			return;
		}
		UIManager.worldboss_lock = true;
		int time = result.GetInt ("challageCooldownLeaveTime");
		print (time);
		// The cooldown time from the reply and the "world" tag go to the shared auto_boss timer on
		// UIManager; auto_legionboss uses the same call with "legion".
		UISystemManager.uiManager.auto_boss (true, time, "world");

		// The main info values are refreshed only when the main screen is open; FindChild gives
		// null otherwise, which tests false.
		if (UISystemManager.uiManager.transform.FindChild ("Main_UI"))
		{
			UISystemManager.uiManager.mainInfo.update_value ();
		}
	}

	private void auto_legionboss(ISFSObject result)
	{
		string isOverMax = result.GetUtfString ("errorTips");
		if (isOverMax != string.Empty)
		{
			UISystemManager.uiManager.Load_Tx_Warming (isOverMax, 2);
		}
		// Same flow as auto_boss, but it sets the legion lock and passes "legion" to the timer.
		bool isauto_limit = result.GetBool ("isAutoChallage");
		print (isauto_limit);
		if (isauto_limit == false)
		{
			UIManager.legiondboss_lock = false;
			return;
		}
		UIManager.legiondboss_lock = true;
		int time = result.GetInt ("challageCooldownLeaveTime");
		print (time);
		UISystemManager.uiManager.auto_boss (true, time, "legion");

		if (UISystemManager.uiManager.transform.FindChild ("Main_UI"))
		{
			UISystemManager.uiManager.mainInfo.update_value ();
		}
	}

	//第一次进入游戏时，返回玩家信息
	private void MainDateInfo(ISFSObject _updataInfo)
	{

	}

	//显示服务器Massage提示
	public void SeverMessage(string _message)
	{
		Transform ui = UISystemManager.uiManager.transform;
		ShowTip script = ui.GetComponent<ShowTip>();
		// The tip type is set on the static ClickTip field before InitTip so that the tip is built
		// with it.
		ClickTip.tipType = TipType.tip;
		script.InitTip(_message,ui,eShowTipType.one);
		
	}
	//返回武将招募结果，生成招募成功面板；
	private void SetHero(ISFSObject _result)
	{
		Transform ui = UISystemManager.uiManager.transform;
		// The money display is refreshed before the recruited hero is parsed.
		UISystemManager.uiManager.djtUI.resetmoney ();
		ISFSObject GetHero = _result.GetSFSObject ("recruitHeroResult");
		CHero hero = this.GetHeroDate (GetHero);
		PublicElement public_ = _System.Instance.GetComponent<PublicElement>();
		string[] colname = public_.GetCol ();
		// Quality starts at 1 while the array starts at 0, so quality 1 selects colname[0] and
		// quality 3 selects colname[2].
		string qulitySize = colname [hero.quality - 1];
		// The Get_Hero window is loaded first so that its "info" label can then be found and
		// filled.
		UISystemManager.uiManager.GetLoadWondows ("DJT/Get_Hero", 0f, 0f);
		string text = "成功招募" + qulitySize + hero.name;
		UISystemManager.uiManager.transform.FindChild ("Get_Hero").FindChild ("info").GetComponent<UILabel> ().text = text;
		// The recruited hero is removed from the recruit list on the dojo UI.
		UISystemManager.uiManager.djtUI.RemoveChooseHero (hero);
	}

	//返回命将招募图标，添加所有到字典里；
	private void SetHeroList(ISFSObject _result)
	{
		ISFSArray chooseDateArr = _result.GetSFSArray ("getRecruitHeroListResult");
		int moveNum = chooseDateArr.Count;
		Dictionary<int, CHero> hc = new Dictionary<int, CHero>();
		for (int i=0; i<moveNum; i++)
		{
			ISFSObject choosesDate = chooseDateArr.GetSFSObject(i);
			CHero chooseHero = this.GetHeroDate(choosesDate);
			// Heroes with the same id are dropped after the first, so three entries with ids 5, 5,
			// 7 give a dictionary of two.
			if (!hc.ContainsKey(chooseHero.id))
			{
				hc.Add (chooseHero.id, chooseHero);
			}
		}
		UISystemManager.uiManager.djtUI.SetChooseDate(hc);
	}
	
	//返回所有列表信息，添加到patch里；
	private void SethaveHeroList(ISFSObject _result)
	{
		ISFSArray heroDateArray = _result.GetSFSArray ("heroList");
		int arraysize = heroDateArray.Count;
		Dictionary<int, CHero> dic = new Dictionary<int, CHero>();
		for (int i=0; i<arraysize; i++)
		{
			ISFSObject heroDate = heroDateArray.GetSFSObject (i);
			CHero huchuanHero = this.GetHeroDate (heroDate);
			// Unlike SetHeroList, ids are added without a duplicate check, so a repeated heroId
			// makes Dictionary.Add throw.
			dic.Add (huchuanHero.id, huchuanHero);
		}
		Transform temp_transform=UISystemManager.uiManager.transform.FindChild ("SearchHero");
		// With the search panel open, the list updates only the evolution view, and only when the
		// panel's uiname is "HeroEvolution"; any other uiname drops the list.
		if(temp_transform!=null){
			if(temp_transform.GetComponent<SearchHeroManager>().uiname =="HeroEvolution")
			{
				UISystemManager.uiManager.searchheroUI.evolutionmanager ().SetGeneralList (dic);
			}
		}
		else
		{
			// Without the search panel, the equipment list and hero data go to the dojo UI; then
			// the open soul refining panel is refreshed, or else the open training panel.
			Dictionary<int, heroequip> dic_heroequip = new Dictionary<int, heroequip> ();
			dic_heroequip = set_hero_equip_list (_result);
			UISystemManager.uiManager.djtUI.set_equip_list (dic_heroequip);
			UISystemManager.uiManager.djtUI.SetLianHunDate (dic);
			temp_transform = UISystemManager.uiManager.djtUI.transform.FindChild ("LianHun_UI");
			print (temp_transform);
			if (temp_transform != null)
			{
				temp_transform.GetComponent<LianHun> ().UpdateRoleDate (true);
			}
			else
			{
				temp_transform = UISystemManager.uiManager.djtUI.transform.FindChild ("PeiYang_UI");
				if (temp_transform != null)
				{
					temp_transform.GetComponent<PeiYang> ().UpdateRoleDate (true);
				}
			}
		}
	}

	/// <summary>
	/// A non-zero "number" wins over "percent": number 15 with percent 0.1 gives 15, number 0 with
	/// percent 0.05 gives 0.05, and a null object or both zero gives 0.
	/// </summary>
	private double getnum_percent(ISFSObject o)
	{
		if(System.Object.ReferenceEquals(o, null))
		{
			return 0;
		}
		else if(o.GetDouble("number") != 0)
		{
			return o.GetDouble("number");
		}
		else if(o.GetDouble("percent") != 0)
		{
			return o.GetDouble("percent");
		}
		else
		{
			return 0;
		}
	}

	/// <summary>
	/// Builds an item from the base fields and its effect values, then adds the optional sealing
	/// and awakening data, and reads strengthening, extra values and holes only for type 2.
	/// </summary>
	public CitemInfo getb_item(ISFSObject o)
	{
		CitemInfo item = new CitemInfo ();
		item.toolIndexName = o.GetUtfString ("toolIndexName");
		item.myToolId = o.GetInt ("myToolId");
		item.name = o.GetUtfString ("name");
		item.count = o.GetInt ("count");
		item.quality = o.GetInt ("quality");
		item.subtype = o.GetInt("subType");
		item.type = o.GetInt ("type");
		item.tooDesc = o.GetUtfString ("tooDesc");
		ISFSObject effect = o.GetSFSObject ("effectValues");
		get_eqment_info (item, effect);

		//装备封魔相关
		if(o.ContainsKey("fengmoLevel"))
		{
			item.fengmoLevel = o.GetInt("fengmoLevel");
			item.fengmoValues = new CitemInfo();
			ISFSObject fengmoValues = o.GetSFSObject ("fengmoValues");
			get_eqment_info(item.fengmoValues,fengmoValues);
		}
		//觉醒
		if(o.ContainsKey("awakenLevel"))
		{
			item.awakeLevel=o.GetInt("awakenLevel");
			item.awakenStrengthenLevel=o.GetInt("awakenStrengthenLevel");
		}
		// Items that are not type 2 return here, so their strengthen level, external values and
		// holes stay at defaults.
		if (item.type != 2)
				return item;
		item.strengthenLevel = o.GetInt ("strengthenLevel");
		item.externalValues = new CitemInfo ();
		ISFSObject externalValues = o.GetSFSObject ("externalValues");
		get_eqment_info (item.externalValues, externalValues);

		ISFSObject hole = o.GetSFSObject ("holes");
		// With a hole count of 0 the holes array is never created.
		if (hole.GetInt ("holeCount") > 0) {
			item.holeCount = hole.GetInt ("holeCount");
			item.holes = new CitemInfo[item.holeCount];
			for (int i = 0; i < item.holeCount; i++) {
				item.holes [i] = new CitemInfo ();
				// Each hole is stored under its index as a string key and parsed with this same
				// method; with holeCount 3 and only keys "0" and "2" present, holes[1] ends up
				// null.
				if (hole.GetSFSObject (i.ToString ()) != null) {
					item.holes [i] = getb_item (hole.GetSFSObject (i.ToString ()));
				} else {
					item.holes [i] = null;
				}
			}
		}
		return item;
	}

	/// <summary>
	/// Fills sixteen stats on the item, each through getnum_percent, so a stat whose lookup gives
	/// null is set to 0.
	/// </summary>
	public void get_eqment_info(CitemInfo item, ISFSObject effect)
	{
		item.life = getnum_percent(effect.GetSFSObject ("hitPoint"));
		item.attack = getnum_percent(effect.GetSFSObject ("attack"));
		item.defense = getnum_percent(effect.GetSFSObject ("defense"));
		item.power = getnum_percent(effect.GetSFSObject ("power"));
		item.command = getnum_percent(effect.GetSFSObject ("command"));
		item.intelligence = getnum_percent(effect.GetSFSObject ("intelligence"));
		item.hitrate = getnum_percent(effect.GetSFSObject ("hitRate"));
		item.critrate = getnum_percent(effect.GetSFSObject ("critRate"));
		item.dodgerate = getnum_percent(effect.GetSFSObject ("dodgeRate"));
		item.fight = getnum_percent(effect.GetSFSObject ("fight"));
		item.fight_speed = getnum_percent (effect.GetSFSObject ("fight_speed"));
		item.hurtadd = getnum_percent (effect.GetSFSObject ("hurtAdd"));
		item.hurtavoidance = getnum_percent (effect.GetSFSObject ("hurtAvoidance"));
		item.resist = getnum_percent (effect.GetSFSObject ("resist"));
		item.critHurt = getnum_percent (effect.GetSFSObject ("critHurt"));
		item.firstAttack = getnum_percent (effect.GetSFSObject ("firstAttack"));
	}
		
	/// <summary>
	/// Reads only name, head, id and quality, for lists that do not need full stats.
	/// </summary>
	private CHero Getb_herodate(ISFSObject o)
	{
		CHero item = new CHero ();
		item.name = o.GetUtfString ("name");
		item.head = o.GetUtfString ("head");
		item.id = o.GetInt ("heroId");
		item.quality = o.GetInt ("quality");
		return item;
	}
	
	//同意換命后，返回武将的详细信息
	private CHero GetHeroDate(ISFSObject o)
	{
		CHero heroEquipDate = new CHero();
		heroEquipDate.level = o.GetInt("level");//武将等级
		heroEquipDate.requireLevel = o.GetInt("requireLevel");//需求等级
		heroEquipDate.requireReputation = o.GetInt("requireReputation");//需求声望
		heroEquipDate.requireJianghun = o.GetLong("requireJianghun");//需求江魂
		heroEquipDate.defaultLevel = o.GetInt("defaultLevel");//缺省位置，改动
		heroEquipDate.exp = o.GetInt("experience");//经验
		heroEquipDate.maxexp = o.GetInt("maxExperience");//最大经验
		heroEquipDate.hitPoint = o.GetInt("hitPoint");//血量
		heroEquipDate.attack = o.GetInt("attack");//物攻
		heroEquipDate.defense = o.GetInt("defense");//物防
		heroEquipDate.power = o.GetInt("power");//武力
		heroEquipDate.command = o.GetInt("command");//统率
		heroEquipDate.intelligence = o.GetInt("intelligence");//智力
		heroEquipDate.critrate = o.GetFloat("critRate");//暴击
		heroEquipDate.hitrare = o.GetFloat("hitRate");//命中
		heroEquipDate.miss = o.GetFloat("dodgeRate");//躲闪
		heroEquipDate.mana = o.GetFloat("fight");//战力
		heroEquipDate.fight_speed=o.GetFloat("fight_speed");
		heroEquipDate.add_hitPoint = o.GetInt("hitPoint_add");//血量
		heroEquipDate.add_attack = o.GetInt("attack_add");//物攻
		heroEquipDate.add_defense = o.GetInt("defense_add");//物防
		heroEquipDate.add_power = o.GetInt("power_add");//武力
		heroEquipDate.add_command = o.GetInt("command_add");//统率
		heroEquipDate.add_fight_speed=o.GetFloat("fight_speed_add");
		heroEquipDate.add_intelligence = o.GetInt("intelligence_add");//智力
		heroEquipDate.add_critrate = o.GetFloat("critRate_add");//暴击
		heroEquipDate.add_hitrare = o.GetFloat("hitRate_add");//命中
		heroEquipDate.add_miss = o.GetFloat("dodgeRate_add");//躲闪
		heroEquipDate.add_mana = o.GetFloat("fight_add");//战力
		heroEquipDate.add_firstAttack = o.GetInt("firstAttack_add");//先攻
		// speed is filled from the "firstAttack" value, while add_firstAttack comes from
		// "firstAttack_add".
		heroEquipDate.speed = o.GetInt("firstAttack");//先攻
		heroEquipDate.name = o.GetUtfString("name");//名字
		heroEquipDate.des = o.GetUtfString("desc");//描述
		heroEquipDate.id = o.GetInt("heroId");//id
		heroEquipDate.skill = o.GetInt("skill");//技能
		heroEquipDate.inWar = o.GetBool("inWar");//出战
		heroEquipDate.weaponType = o.GetInt("weaponType");//武器类型
		heroEquipDate._type = o.GetInt("type");
		heroEquipDate.quality = o.GetInt("quality");//品质
		heroEquipDate.head = o.GetUtfString("head");//头像
		heroEquipDate.fosterPinJie = o.GetInt("fosterPinJie");//培养
		heroEquipDate.maxCommand=o.GetInt("maxCommand");
		heroEquipDate.maxPower=o.GetInt("maxPower");
		heroEquipDate.maxIntelligence=o.GetInt("maxIntelligence");
		// Every key is scanned, and a key whose name contains "changeValues" triggers reading the
		// change object; the change stats are set only when that object has keys.
		string[] aray = o.GetKeys ();
		for (int i=0; i<aray.Length; i++)
		{
			string check = aray[i];
			//装备换魂属性变化值
            if (check.Contains("changeValues"))
            {
				ISFSObject change = o.GetSFSObject ("changeValues");
				if(change.GetKeys().Length >0)
				{
					heroEquipDate.changCommand = change.GetInt("command");//统率
					heroEquipDate.changPower = change.GetInt("power");//武力
					heroEquipDate.changIntelligence = change.GetInt("intelligence");//智力	
				}
			}
		}
		return heroEquipDate;
	}
	
	//炼魂相关
	//返回炼魂的详细信息，在武将炼魂界面显示，然后炼魂按钮这里是否冷却才能点击；
	private void SetHeroLianHun(ISFSObject _result)
	{
		// The free count goes both to the static DJTManeger.free_cost and to the UI display.
		ISFSObject LianHun = _result.GetSFSObject("lianHunResult");
		ISFSObject changvalue = LianHun.GetSFSObject ("changeValues");
		int free_value = _result.GetInt ("freeCount");
		DJTManeger.free_cost = free_value;
		UISystemManager.uiManager.djtUI.set_lianhun_free_times (free_value);
		// The power, command and intelligence changes and the refined hero's id are passed to the
		// dojo UI in this order.
		UISystemManager.uiManager.djtUI.SetChangValue(changvalue.GetInt("power"),changvalue.GetInt("command"),changvalue.GetInt("intelligence"),LianHun.GetInt("heroId"));
		UISystemManager.uiManager.djtUI.resetmoney ();
	}
	
	//返回武将是否同意换魂，修改复选框的值；
	private void SetHeroLiHunTiHuan(ISFSObject _result)
	{
		ISFSObject Ties = _result.GetSFSObject("conFirmLianHunResult");
		// A reply without the confirmation object changes nothing.
		if(System.Object.ReferenceEquals(Ties, null))
			return;
        CHero hero = GetHeroDate(Ties);
		UISystemManager.uiManager.djtUI.ReplaceRoleDate_LianHun(hero);
	}
	
	//传承相关
	//请求传承接口返回传承内容，在传承界面显示
	private void SetChuanchengDate(ISFSObject _result)
	{
		// The preview values come from "changeValues" inside the inheritance result and are paired
		// with the owned hero found by "heritageHeroId".
		ISFSObject LianHun = _result.GetSFSObject("heritageResult");
		ISFSObject changvalue = LianHun.GetSFSObject ("changeValues");
		chuanchengDate date;
		date = new chuanchengDate ();
		date.level = changvalue.GetInt ("level");
		date.command = changvalue.GetInt ("command");
		date.defense = changvalue.GetInt ("defense");
		date.hitPoint = changvalue.GetInt ("hitPoint");
		date.intelligence = changvalue.GetInt ("intelligence");
		date.power = changvalue.GetInt ("power");
		date.attack = changvalue.GetInt ("attack");
		int heroid = LianHun.GetInt ("heritageHeroId");
		DJTManeger ui = UISystemManager.uiManager.djtUI;
		
		CHero hero = ui.GetGenHave(heroid);
		
		// The preview is shown on the inheritance child panel that the dojo UI returns.
		Transform child = ui.GetChildChuancheng ();
		ChuanchengManager child_script = child.GetComponent<ChuanchengManager> ();
		child_script.SetafterDate (hero, date);
		int oldid = LianHun.GetInt("heritagedHeroId");
	}
	
	//是否同意传承，修改复选框状态，修改传承界面；
	private void SetRoleDate(ISFSObject _result)
	{
		ISFSObject LianHun = _result.GetSFSObject ("confirmHeritageResult");
		ISFSObject changvalue = LianHun.GetSFSObject ("heritagedHero");
		ISFSObject changvalue2 = LianHun.GetSFSObject ("heritageHero");
		// Both heroes are parsed fully so the dojo UI can replace its stored data for each one
		// after the transfer.
		CHero heroOld = GetHeroDate (changvalue);
		CHero heroHave = GetHeroDate (changvalue2);
		UISystemManager.uiManager.Load_Tx_Warming (MutliLanguage.GetText ("chuancheng_text_chuancheng_success"), 1);
		UISystemManager.uiManager.djtUI.ReplacRoleDate_Chuancheng(heroOld, heroHave);
		// After the success message and the data update, the panel is closed and the money display
		// refreshed.
		UISystemManager.uiManager.djtUI.close_show (true);
		UISystemManager.uiManager.djtUI.resetmoney ();
	}

	private void Set_PeiYang(ISFSObject result)
	{
		Transform pei_transform = UISystemManager.uiManager.djtUI.transform.FindChild("PeiYang_UI");
		// When the training panel is not open under the dojo UI, the reply is dropped without a
		// log.
		if (pei_transform == null)
		{
			return;
		}
		PeiYang pei_yang = pei_transform.GetComponent<PeiYang>();
		pei_yang.SetInfo(result);
	}

	private void Set_NextPeiyang(ISFSObject result)
	{
		// Same check as Set_PeiYang, but the reply goes to Return_Info for the next training step.
		Transform pei_transform = UISystemManager.uiManager.djtUI.transform.FindChild("PeiYang_UI");
		if (pei_transform == null)
		{
			return;
		}
		PeiYang pei_yang = pei_transform.GetComponent<PeiYang>();
		pei_yang.Return_Info(result);
	}

	public void SetLoading(bool isShow, bool showNow = false)
	{
		LoadingType load_type = UISystemManager.uiManager.transform.GetComponent<LoadingType>();
		// Showing passes showNow through to InitLoading, and hiding removes the loading object.
		if (isShow)
		{
			load_type.InitLoading(showNow);
		}
		else
		{
			load_type.DeleteObject();
		}
	}

		
}
