/*
 * Keeps the logged-in player's profile and feature flags in step with the server. SetMainDate is
 * the entry point: it reads the previous CMainData values for later deltas, then replaces mainData
 * from an SFSObject packet. It latches static unlock flags, shows each one-time feature banner,
 * applies VIP and common privileges, and drives the newbie guide. It also starts coroutines that
 * show task-completion windows first and resource-gain tips afterwards. Many flags are static and
 * shared across callers, while hero list, mainData and the deferred task queue belong to the
 * component instance.
 */
using UnityEngine;
using System.Collections;
using Sfs2X.Entities.Data;
using System.Collections.Generic;


/// <summary>
/// A MonoBehaviour so that its coroutines (tips, task windows, hero level-up messages) can run on
/// the GameObject it is attached to.
/// </summary>
public class GameDate : MonoBehaviour
{
	/// <summary>
	/// Set by SetMainDate when the level rises after the first packet; SetTaskTip shows the
	/// level-up popup and clears it only when no task tips are pending and BattlerUI is absent.
	/// </summary>
	public bool level_up;

	#region VIP等级权限
	
	public static int wingType = -1;
	/// <summary>
	/// Overwritten by "relayMountImage" whenever a packet carries that key.
	/// </summary>
	public static string RideName = "Wolf03";
	/// <summary>
	/// 0资源Icon 1金币Icon 2普通boss开启 3困难boss开启 4极难boss开启 		5圣杯boss开启
	/// </summary>
	public static int MoneygoType;

	//防止苹果审核问题
	public static bool isIOSverifyMode = true;

	/// <summary>
	/// Mirrors mainData.isNewBird after each update.
	/// </summary>
	public static bool isNewPlay;
	public static bool isCaravanRewardCanReceive;
	public static bool isPlaceCanGetSalary;


	//是否加入军团
	public static bool isJoinLegion;

	//是否开启神将
	public static bool isOpenCC;
	//是否开启星宿
	public static bool isOpenXX;
	//是否开启 圣甲虫的神将
	public static bool isOpenSJ;
	//是否开启 圣甲虫的 神殿
	public static bool isOpenSB;
	//是否开启 圣甲虫的坐骑
	public static bool isOpenZQ;

	/// <summary>
	/// Like the other isOpen flags, once true it is never read from the server again.
	/// </summary>
	public static bool isOpenAwaken;

	public static bool saga_Quality_open;
	public static bool showHalo = true;
	public static bool showConstelWing = true;
	#endregion

	#region openView
	/// <summary>
	/// Becomes true the first time a packet reports a non-newbie, so guide cleanup in SetMainDate
	/// runs at most once per process.
	/// </summary>
	private static bool pass_newb = false;
	#endregion

	/// <summary>
	/// SetVip replaces this object wholesale, while SetCommomPrivilege only switches flags on in
	/// the existing one.
	/// </summary>
	public static VipPower vippower = new VipPower();

	#region 平台分享

public static string sdkshareMessage = string.Empty;
	public static string sdkshareUrl = string.Empty;
	//红包类型。0：正常的红包。1.金虎红包
	public static int ShareType = 0;

	//平台Android评论链接
	public static string androidAppraiseLink = string.Empty;
	//平台IOS评论链接
	public static string iosAppraiseLink = string.Empty;

	#endregion

	/// <summary>
	/// Keyed by hero id; SetRoleHaveHeroList stores the passed reference as is.
	/// </summary>
	private Dictionary<int, CHero> haveheroList = new Dictionary<int, CHero>();
	public Dictionary<int, CHero> GetRoleHaveHeroList()
	{
		return haveheroList;
	}
	public void SetRoleHaveHeroList(Dictionary<int, CHero> _haveheroList)
	{
		haveheroList = _haveheroList;
	}

	/// <summary>
	/// Updates only heroes already present; an unknown id is ignored rather than added.
	/// </summary>
	public void ReplaceRoleHaveHeroList(CHero _hero)
	{
		if (haveheroList.ContainsKey(_hero.id))
		{
			haveheroList[_hero.id] = _hero;
		}
	}
	/// <summary>
	/// Inserts only when the id is absent, so a duplicate id keeps the existing entry and never
	/// throws.
	/// </summary>
	public void AddRoleHaveHeroList(CHero _hero)
	{
		if (haveheroList.ContainsKey(_hero.id) == false)
		{
			haveheroList.Add(_hero.id, _hero);
		}
	}

	/// <summary>
	/// Null until the first SetMainDate call, and several methods below dereference it through
	/// GetMainDate.
	/// </summary>
	private CMainData mainData;
	public CMainData GetMainDate()
	{
		return mainData;
	}

	/// <summary>
	/// Builds a fresh VipPower, so any privilege missing from the list ends up false. Unknown
	/// strings are skipped, but PowerCount counts every entry. For example,
	/// ["chat_title","xunbao_12","foo"] sets two flags and PowerCount 3. When dontshow is false,
	/// the Becomevip window opens.
	/// </summary>
	void SetVip(string[] vipCount, bool dontshow = false)
	{
		VipPower vipPower = new VipPower();

		int amount = vipCount.Length;

		for (int i = 0; i < amount; i++)
		{
			switch (vipCount[i])
			{
				case "chat_title":
					vipPower.chat_vip = true;
					break;
				case "boss_hanging":
					vipPower.auto_boss = true;
					break;
				case "login_treasure":
					vipPower.vip_login = true;
					break;
				case "xunbao_12":
					vipPower.vip_xb12 = true;
					break;
				case "xunbao_50":
					vipPower.vip_xb50 = true;
					break;
				case "onekey_water":
					vipPower.onekey_water = true;
					break;
				case "challenge_no_cooldownTime":
					vipPower.vip_pvp = true;
					break;
				case "onekey_hero_dungeon":
					vipPower.onekey_challage = true;
					break;
				case "force_reply":
					vipPower.vip_impress = true;
					break;
				case "gold_make_hold":
					vipPower.gold_makehole = true;
					break;
				case "onekey_make_hold":
					vipPower.onkey_makehole = true;
					break;
				case "onekey_recruit_caravan":
					vipPower.onekey_caravan = true;
					break;
				case "make_hold_rate_additional":
					vipPower.dk_up = true;
					break;
				case "onekey_compound_jade":
					vipPower.onekey_hc = true;
					break;
				case "auto_offering_god":
					vipPower.auto_js = true;
					break;
				case "offering_god_count":
					vipPower.js_up = true;
					break;
				case "advanced_xunbao":
					vipPower.vip_xb = true;
					break;
				case "auto_challenge_boss":
					vipPower.vip_boss = true;
					break;
				case "chat_color":
					vipPower.chat_color = true;
					break;
				case "campTeamWar_team_front":
					vipPower.vip_qxzl = true;
					break;
				case "legionWar_first_attack":
					vipPower.jtz_vip = true;
					break;
				case "onekey_perfect_fengmo":
					vipPower.onekey_fm = true;
					break;
				case "ration_count":
					vipPower.buy_ration = true;
					break;
			}
		}
		vipPower.PowerCount = amount;
		vippower = vipPower;
		if (dontshow == false)
		{
			UISystemManager.uiManager.GetLoadWondows("vip/Becomevip", 0, 0);
		}
	}


	/// <summary>
	/// Adds flags to the current vippower without clearing any and leaves PowerCount unchanged.
	/// SetMainDate calls it after SetVip, so common privileges survive a VIP refresh in the same
	/// packet. "ration_count" is not among its cases.
	/// </summary>
	void SetCommomPrivilege(string[] vipCount, bool dontshow = false)
	{
		int amount = vipCount.Length;
		for (int i = 0; i < amount; i++)
		{
			switch (vipCount[i])
			{
				case "chat_title":
					vippower.chat_vip = true;
					break;
				case "boss_hanging":
					vippower.auto_boss = true;
					break;
				case "login_treasure":
					vippower.vip_login = true;
					break;
				case "xunbao_12":
					vippower.vip_xb12 = true;
					break;
				case "xunbao_50":
					vippower.vip_xb50 = true;
					break;
				case "onekey_water":
					vippower.onekey_water = true;
					break;
				case "challenge_no_cooldownTime":
					vippower.vip_pvp = true;
					break;
				case "onekey_hero_dungeon":
					vippower.onekey_challage = true;
					break;
				case "force_reply":
					vippower.vip_impress = true;
					break;
				case "gold_make_hold":
					vippower.gold_makehole = true;
					break;
				case "onekey_make_hold":
					vippower.onkey_makehole = true;
					break;
				case "onekey_recruit_caravan":
					vippower.onekey_caravan = true;
					break;
				case "make_hold_rate_additional":
					vippower.dk_up = true;
					break;
				case "onekey_compound_jade":
					vippower.onekey_hc = true;
					break;
				case "auto_offering_god":
					vippower.auto_js = true;
					break;
				case "offering_god_count":
					vippower.js_up = true;
					break;
				case "advanced_xunbao":
					vippower.vip_xb = true;
					break;
				case "auto_challenge_boss":
					vippower.vip_boss = true;
					break;
				case "chat_color":
					vippower.chat_color = true;
					break;
				case "campTeamWar_team_front":
					vippower.vip_qxzl = true;
					break;
				case "legionWar_first_attack":
					vippower.jtz_vip = true;
					break;
				case "onekey_perfect_fengmo":
					vippower.onekey_fm = true;
					break;
			}
		}
	}

	/// <summary>
	/// Shows the constellation unlock banner once per role name and chosen server, tracked by a
	/// PlayerPrefs key. If Main_UI is not loaded yet it returns without writing the key, so the
	/// next update retries. Banners stack toward the camera: with _num 2, z is -500 - 20 = -520.
	/// </summary>
	void OpenXingXiu()
	{
		if (PlayerPrefs.HasKey(_System.gamedate.GetMainDate().userRoleName + SdkInit.g_serverChoosed + "XingXiu"))
		{
			return;
		}
		if (UISystemManager.uiManager.transform.FindChild("Main_UI") == null)
		{
			return;
		}
		Transform buildGuideObj = UIManager.CreateAssestUnique("Guide/NewBuildingTitle", string.Empty, UISystemManager.uiManager.mainInfo.transform, GameLayer.UI);
		string str = MutliLanguage.GetText("openView_xingxiu");
		buildGuideObj.GetComponent<NewBuildingTitle>().SetInfo(str, "GD_XX", -1);
		buildGuideObj.localPosition = new Vector3(0, 0, -500 - NewBuildingTitle._num * 10);
		PlayerPrefs.SetInt(_System.gamedate.GetMainDate().userRoleName + SdkInit.g_serverChoosed + "XingXiu", 1);
	}
	/// <summary>
	/// Same once-only banner pattern as OpenXingXiu, using the "OpenCC" key suffix.
	/// </summary>
	void OpenCC()
	{
		if (PlayerPrefs.HasKey(GetMainDate().userRoleName + SdkInit.g_serverChoosed + "OpenCC"))
		{
			return;
		}
		if (UISystemManager.uiManager.transform.FindChild("Main_UI") == null)
		{
			return;
		}
		Transform buildGuideObj = UIManager.CreateAssestUnique("Guide/NewBuildingTitle", string.Empty, UISystemManager.uiManager.mainInfo.transform, GameLayer.UI);
		string str = MutliLanguage.GetText("weak_building_tx12");
		buildGuideObj.GetComponent<NewBuildingTitle>().SetInfo(str, "DJT_CC", -1);
		buildGuideObj.localPosition = new Vector3(0, 0, -500 - NewBuildingTitle._num * 10);
		PlayerPrefs.SetInt(GetMainDate().userRoleName + SdkInit.g_serverChoosed + "OpenCC", 1);
	}
	/// <summary>
	/// Same once-only banner pattern, using the "OpenSJ" key suffix.
	/// </summary>
	void OpenSJ()
	{
		if (PlayerPrefs.HasKey(GetMainDate().userRoleName + SdkInit.g_serverChoosed + "OpenSJ"))
		{
			return;
		}
		if (UISystemManager.uiManager.transform.FindChild("Main_UI") == null)
		{
			return;
		}
		Transform buildGuideObj = UIManager.CreateAssestUnique("Guide/NewBuildingTitle", string.Empty, UISystemManager.uiManager.mainInfo.transform, GameLayer.UI);
		string str = MutliLanguage.GetText("openView_shenjiang");
		buildGuideObj.GetComponent<NewBuildingTitle>().SetInfo(str, "DJT_SJ", -1);
		buildGuideObj.localPosition = new Vector3(0, 0, -500 - NewBuildingTitle._num * 10);
		PlayerPrefs.SetInt(GetMainDate().userRoleName + SdkInit.g_serverChoosed + "OpenSJ", 1);
	}
	/// <summary>
	/// Same once-only banner pattern, using the "OpenSB" key suffix.
	/// </summary>
	void OpenSB()
	{
		if (PlayerPrefs.HasKey(GetMainDate().userRoleName + SdkInit.g_serverChoosed + "OpenSB"))
		{
			return;
		}
		if (UISystemManager.uiManager.transform.FindChild("Main_UI") == null)
		{
			return;
		}
		Transform buildGuideObj = UIManager.CreateAssestUnique("Guide/NewBuildingTitle", string.Empty, UISystemManager.uiManager.mainInfo.transform, GameLayer.UI);
		string str = MutliLanguage.GetText("openView_shenqi");
		buildGuideObj.GetComponent<NewBuildingTitle>().SetInfo(str, "YST_SB", -1);
		buildGuideObj.localPosition = new Vector3(0, 0, -500 - NewBuildingTitle._num * 10);
		PlayerPrefs.SetInt(GetMainDate().userRoleName + SdkInit.g_serverChoosed + "OpenSB", 1);
	}
	/// <summary>
	/// Same once-only banner pattern, using the "OpenZQ" key suffix.
	/// </summary>
	void OpenZQ()
	{
		if (PlayerPrefs.HasKey(GetMainDate().userRoleName + SdkInit.g_serverChoosed + "OpenZQ"))
		{
			return;
		}
		if (UISystemManager.uiManager.transform.FindChild("Main_UI") == null)
		{
			return;
		}
		Transform buildGuideObj = UIManager.CreateAssestUnique("Guide/NewBuildingTitle", string.Empty, UISystemManager.uiManager.mainInfo.transform, GameLayer.UI);
		string str = MutliLanguage.GetText("openView_zuoqi");
		buildGuideObj.GetComponent<NewBuildingTitle>().SetInfo(str, "YZ_ZQ", -1);
		buildGuideObj.localPosition = new Vector3(0, 0, -500 - NewBuildingTitle._num * 10);
		PlayerPrefs.SetInt(GetMainDate().userRoleName + SdkInit.g_serverChoosed + "OpenZQ", 1);
	}
	/// <summary>
	/// Same once-only banner pattern, using the "OpenJX" key suffix.
	/// </summary>
	void OpenJX()
	{
		if (PlayerPrefs.HasKey(GetMainDate().userRoleName + SdkInit.g_serverChoosed + "OpenJX"))
		{
			return;
		}
		if (UISystemManager.uiManager.transform.FindChild("Main_UI") == null)
		{
			return;
		}
		Transform buildGuideObj = UIManager.CreateAssestUnique("Guide/NewBuildingTitle", string.Empty, UISystemManager.uiManager.mainInfo.transform, GameLayer.UI);
		string str = MutliLanguage.GetText("openView_juexing");
		buildGuideObj.GetComponent<NewBuildingTitle>().SetInfo(str, "SBF_JX", -1);
		buildGuideObj.localPosition = new Vector3(0, 0, -500 - NewBuildingTitle._num * 10);
		PlayerPrefs.SetInt(GetMainDate().userRoleName + SdkInit.g_serverChoosed + "OpenJX", 1);
	}

	/// <summary>
	/// Task-completion entries held back while BattlerUI or a mission_complate window is open;
	/// SetTaskTip drains and replaces it.
	/// </summary>
	public ISFSArray battle_task_fin = new SFSArray();

	/// <summary>
	/// Every path shown returns true. The previous values must be read before mainData is replaced,
	/// because the deltas passed to the tips depend on them.
	/// </summary>
	public bool SetMainDate(ISFSObject _updataInfo)
	{


		long gold_last = 0;
		long man_last_c = 0;

		long reputation_last = 0;
		long jianghun_last = 0;
		int level_last = 0;
		int curExperience_last = 0;
		// -1 marks that no earlier packet has been applied, which SetMainDate treats as first
		// login for VIP handling.
		int vipLevel_last = -1;
		
		// On the first packet the previous values stay 0; the deltas are unused then, because
		// SetTaskTip requests user info instead of showing resource tips.
		if (!UIManager.firsttime_in)
		{
			level_last = GetMainDate().level;


			gold_last = GetMainDate().gold;
			man_last_c = GetMainDate().assets;

			reputation_last = GetMainDate().reputation;
			jianghun_last = GetMainDate().jianghun;
			curExperience_last = GetMainDate().curExperience;
			vipLevel_last = GetMainDate().vipLevel;
		}

		// A new object on each call, so fields this packet does not set keep CMainData's defaults.
		mainData = new CMainData();
		mainData.maxExperience = _updataInfo.GetInt("maxExperience");
		mainData.assets = _updataInfo.GetLong("assets");


		mainData.userId = _updataInfo.GetInt("userId");
		mainData.gender = _updataInfo.GetInt("gender");
		mainData.gold = _updataInfo.GetLong("gold");
		isCaravanRewardCanReceive = _updataInfo.GetBool("isCaravanRewardCanReceive");
		isPlaceCanGetSalary = _updataInfo.GetBool("isPlaceCanGetSalary");
		// A legionId of 0 means the player is in no legion.
		isJoinLegion = _updataInfo.GetInt("legionId") == 0 ? false : true;
		mainData.costReputation = _updataInfo.GetInt("costReputation");
		mainData.jianghun = _updataInfo.GetLong("jianghun");
		mainData.reputation = _updataInfo.GetInt("reputation");
		mainData.contryId = _updataInfo.GetInt("contryId");
		mainData.legionId = _updataInfo.GetInt("legionId");
		mainData.userAccount = _updataInfo.GetUtfString("userAccount");
		mainData.userRoleName = _updataInfo.GetUtfString("userRoleName");
		mainData.userRoleId = _updataInfo.GetInt("userRoleId");
		mainData.newbirdtaskid = _updataInfo.GetUtfString("newBirdTaskId");
		mainData.level = _updataInfo.GetInt("level");


		MoneygoType = _updataInfo.GetInt("dungeonRewardActivitiesType");

		//vip权限判断是否是苹果审核模式 
		int vipLevel = _updataInfo.GetInt("vipLevel");

		// Only read while still true, so once the server turns it off it stays off for the
		// session.
		if (isIOSverifyMode && _updataInfo.ContainsKey("isIOSverifyMode"))
		{
			isIOSverifyMode = _updataInfo.GetBool("isIOSverifyMode");
		}

		//分享
		if (FanTiCreateAndLogin.FanTilogintype == FanTiLoginType.FaceBook && _updataInfo.ContainsKey("sdkshareMessage"))
		{
			// Share data is taken only for the FaceBook login type when the packet carries it.
			sdkshareMessage = _updataInfo.GetUtfString("sdkshareMessage");
			sdkshareUrl = _updataInfo.GetUtfString("sdkshareUrl");
			ShareType = _updataInfo.GetInt("sdkshareType");
			// Type 3 loads the share button if it is missing and then resets the type to 0; if the
			// button already exists, the type stays 3.
			if (ShareType == 3 && UISystemManager.uiManager.transform.FindChild("share_btn") == null)
			{
				UISystemManager.uiManager.GetLoadWondows("Common/share_btn", 0, 0);
				ShareType = 0;
			}
		}
		if (_updataInfo.ContainsKey("androidAppraiseLink"))
		{
			androidAppraiseLink = _updataInfo.GetUtfString("androidAppraiseLink");
		}
		//替身的坐骑
		if (_updataInfo.ContainsKey("relayMountImage"))
		{
			RideName = _updataInfo.GetUtfString("relayMountImage");
		}
		//开启动态
		if (isOpenCC)
		{
			// Once latched, the flag is not re-read, but OpenCC runs on every update; its
			// PlayerPrefs key makes later calls no-ops once the banner has been shown.
			OpenCC();
		}
		else
		{
			isOpenCC = _updataInfo.GetBool("isOpenCC");
			if (isOpenCC)
			{
				OpenCC();
			}
		}
		//开启星宿
		if (isOpenXX)
		{
			OpenXingXiu();
		}
		else
		{
			isOpenXX = _updataInfo.GetBool("isOpenConstellation");

			if (isOpenXX)
			{
				OpenXingXiu();
			}
		}
		//开启神将
		if (isOpenSJ)
		{
			OpenSJ();
		}
		else
		{
			isOpenSJ = _updataInfo.GetBool("isOpenSJ");
			if (isOpenSJ)
			{
				OpenSJ();
			}
		}
		//开启神器
		if (isOpenSB)
		{
			OpenSB();
		}
		else
		{
			isOpenSB = _updataInfo.GetBool("isArtifactSoulOpen");
			if (isOpenSB)
			{
				OpenSB();
			}
		}
		//开启坐骑
		if (isOpenZQ)
		{
			OpenZQ();
		}
		else
		{
			isOpenZQ = _updataInfo.GetBool("isMountOpen");
			if (isOpenZQ)
			{
				OpenZQ();
			}
		}
		//神将觉醒
		if (isOpenAwaken)
		{
			OpenJX();
		}
		else
		{
			isOpenAwaken = _updataInfo.GetBool("isOpenAwaken");
			if (isOpenAwaken)
			{
				OpenJX();
			}
		}
		//开启个副本
		if (!Duplicate.Herochallenge_state && _updataInfo.ContainsKey("isOpenHeroQuest"))
		{
			// Each dungeon flag is updated only while false and only when the key is present, so
			// it can turn on but never back off here.
			Duplicate.Herochallenge_state = _updataInfo.GetBool("isOpenHeroQuest");
		}
		if (!Duplicate.Elitechallenge_state && _updataInfo.ContainsKey("isOpenEliteQuest"))
		{
			Duplicate.Elitechallenge_state = _updataInfo.GetBool("isOpenEliteQuest");
		}
		if (!Duplicate.Monsterchallenge_state && _updataInfo.ContainsKey("isOpenBeastQuest"))
		{
			Duplicate.Monsterchallenge_state = _updataInfo.GetBool("isOpenBeastQuest");
		}
		if (!Duplicate.FireHill_state && _updataInfo.ContainsKey("isOpenFiremountainWar"))
		{
			Duplicate.FireHill_state = _updataInfo.GetBool("isOpenFiremountainWar");
		}

		// With the same VIP level as last time, privileges are not reapplied even if vipPrivilege
		// is sent. Examples: last 3, now 3 skips; last 3, now 4 runs SetVip with the window; last
		// -1 runs SetVip silently. If vipPrivilege is absent on a change, mainData.vipLevel keeps
		// its default.
		if (vipLevel_last != -1 && vipLevel_last == vipLevel)
		{
			//相等则不下发特权 不是第一次登录
			mainData.vipLevel = vipLevel;
		}
		else
		{
			//是第一次登录或者则下发特权
			if (_updataInfo.ContainsKey("vipPrivilege"))
			{
				ISFSArray vipPrivilege = _updataInfo.GetSFSArray("vipPrivilege");
				int amout = vipPrivilege.Count;
				string[] vipPvp = new string[amout];
				for (int i = 0; i < amout; i++)
				{
					vipPvp[i] = vipPrivilege.GetUtfString(i);
				}
				mainData.vipLevel = vipLevel;
				// The first packet applies privileges without the Becomevip window.
				if (vipLevel_last == -1)
				{
					SetVip(vipPvp, true);
				}
				else
				{
					SetVip(vipPvp, false);
				}
			}
		}

		//非VIP特权
		if (_updataInfo.ContainsKey("commonPrivilege"))
		{
			ISFSArray commonPrivilege = _updataInfo.GetSFSArray("commonPrivilege");
			int amout = commonPrivilege.Count;
			string[] vipPvp = new string[amout];
			for (int i = 0; i < amout; i++)
			{
				vipPvp[i] = commonPrivilege.GetUtfString(i);
			}
			SetCommomPrivilege(vipPvp);
		}

		//自然跟新活动提示
		if (_updataInfo.ContainsKey("finishTaskActiviteTipsList"))
		{
			// The tips are joined with newlines into a single warning, for example ["a","b"] gives
			// "a\nb".
			ISFSArray result = _updataInfo.GetSFSArray("finishTaskActiviteTipsList");
			int count = result.Count;
			string des = string.Empty;
			for (int j = 0; j < count; j++)
			{
				if (j > 0)
				{
					des += "\n";
				}
				des += result.GetUtfString(j);
			}
			UISystemManager.uiManager.Load_Tx_Warming(des);
		}
		//等级
		if (mainData.level > level_last && UIManager.firsttime_in == false)
		{
			// Uses level_last from before mainData was replaced; skipped on the first packet,
			// where level_last is 0.
			level_up = true;
		}


		mainData.curExperience = _updataInfo.GetInt("curExperience");

		mainData.occupationId = _updataInfo.GetInt("occupationId");
		// avataId arrives as a string; Convert.ToInt32 throws if it is not numeric.
		mainData.avataId = System.Convert.ToInt32(_updataInfo.GetUtfString("avataId"));
		mainData.userOwnTaskNum = _updataInfo.GetInt("userOwnTaskNum");

		ISFSArray task = _updataInfo.GetSFSArray("finishTaskTipsList");

		// Turns the previous totals into gains, for example gold 1000 then 1250 gives 250. Losses
		// are negative and set_money skips them because it checks > 0.
		gold_last = mainData.gold - gold_last;
		man_last_c = mainData.assets - man_last_c;

		reputation_last = mainData.reputation - reputation_last;
		jianghun_last = mainData.jianghun - jianghun_last;
		curExperience_last = mainData.curExperience - curExperience_last;

		// Task windows and resource tips are sequenced inside SetTaskTip, not shown here.
		StartCoroutine(SetTaskTip(task, gold_last, man_last_c, reputation_last, jianghun_last, curExperience_last));
		ISFSObject worldBoss = _updataInfo.GetSFSObject("worldBoss");
		mainData.worldBossState = worldBoss.GetInt("worldBossState");
		mainData.worldBossInUserRoleId = worldBoss.GetInt("worldBossInUserRoleId");
		mainData.worldBossInUserId = worldBoss.GetInt("worldBossInUserId");
		ISFSArray result1 = _updataInfo.GetSFSArray("heroUpgradeTips");
		hero_levelup(result1);
		ISFSObject bird = _updataInfo.GetSFSObject("newbidGuideData");
		mainData.isNewBird = bird.GetBool("isNewbie");
		mainData.newbieGuideStrongStageId = bird.GetInt("newbieGuideStrongStageId");
		mainData.newbieGuideWeakStageId = bird.GetInt("newbieGuideWeakStageId");
		mainData.newbieGuideType = bird.GetInt("newbieGuideType");
		isNewPlay = mainData.isNewBird;
		ISFSObject openBuilding = bird.GetSFSObject("openBuilding");
		// Stores the whole newbidGuideData object; openBuilding is a child of it.
		g_openedBuilding = bird;

		//初始化第一次协议，重置卡主数据
		if (Duplicate.first_set)
		{
			// Resets the hero challenge state once, on the first packet after Duplicate.first_set
			// is raised.
			Duplicate.first_set = false;
			Duplicate.hero_challenge_state = false;
		}

		if (ScenceManager.Building != null)
		{
			// Skipped when no building scene is loaded.
			ScenceManager.Building.SetOpenBuild(openBuilding, mainData.isNewBird);
		}


		// Returns early so the guide switch below never runs for a non-newbie.
		if (mainData.isNewBird==false && pass_newb==false)
		{
			var objInfo=UISystemManager.uiManager.transform.FindChild("GuideDES");
			if(objInfo!=null)
				GameObject.Destroy(objInfo.gameObject);

			objInfo=UISystemManager.uiManager.transform.FindChild("StrongGuide");
			if(objInfo!=null)
				GameObject.Destroy(objInfo.gameObject);

			objInfo=UISystemManager.uiManager.transform.FindChild("WeakGuide");
			if(objInfo!=null)
				GameObject.Destroy(objInfo.gameObject);
			pass_newb = true;
			StrongGuidanceManager.isStrongGuide = false;
			WeakGuide.isWeakGuide = false;
			return true;
		}
			
		// Type 1 drives the strong guide and type 2 the weak guide; other values do nothing.
		switch (mainData.newbieGuideType)
		{
			case 1:
				// Without a country (contryId 0), the GuideDES intro is loaded if absent. With a
				// country, the strong guide loads only after GuideDES is gone, and its stage id is
				// updated every time.
				if (mainData.contryId == 0 && StrongGuidanceManager.isStrongGuide == false)
				{
					Transform uiTs = UISystemManager.uiManager.transform;
					Transform transCheck = uiTs.FindChild("GuideDES");
					if (transCheck == null)
					{
						BeginnersguideManager.LoadGuide(uiTs.gameObject, "GuideDES");
					}
				}
				if (mainData.contryId != 0 && StrongGuidanceManager.isStrongGuide == false)
				{
					if (UISystemManager.uiManager.transform.FindChild("GuideDES") == null)
					{
						BeginnersguideManager.LoadGuide(UISystemManager.uiManager.transform.gameObject, "StrongGuide");
						StrongGuidanceManager.isStrongGuide = true;
					}
					StrongGuidanceManager.newbieGuideStrongStageId = mainData.newbieGuideStrongStageId;
				}
				break;
			case 2:

				if (WeakGuide.isWeakGuide == false && StrongGuidanceManager.isStrongGuide == false)
				{
					BeginnersguideManager.LoadGuide(UISystemManager.uiManager.transform.gameObject, "WeakGuide");
					WeakGuide.isWeakGuide = true;
				}
				// Steps are pushed on every update whether or not the weak guide was just loaded.
				WeakGuide.Setsteps(mainData.newbieGuideWeakStageId);
				break;
		}
		return true;
	}

	/// <summary>
	/// Shows at most one tip per resource in the order gold, assets, reputation, jianghun,
	/// experience. Each step zeroes its field, starts a new instance and exits. With no waits, the
	/// whole chain runs within the call. Gold 250 and reputation 10 give a gold tip and then a
	/// reputation tip. Experience plays no sound.
	/// </summary>
	IEnumerator set_money(long gold, long assets, long reputation, long jianghun, int curexp)
	{
		if (gold > 0)
		{
			UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("comm_warmming_getgold") + gold);
			if (!BattlerUI.inbattle)
			{
				_System.music_manager.Play_effect(music_name.coin);
			}
			StartCoroutine(set_money(0, assets, reputation, jianghun, curexp));
			yield break;
		}

		if (assets > 0)
		{
			UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("comm_warmming_getassets") + assets);
			if (!BattlerUI.inbattle)
			{
				_System.music_manager.Play_effect(music_name.coin);
			}
			StartCoroutine(set_money(gold, 0, reputation, jianghun, curexp));
			yield break;
		}

		if (reputation > 0)
		{
			UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("comm_warmming_getreputation") + reputation);
			if (!BattlerUI.inbattle)
			{
				_System.music_manager.Play_effect(music_name.coin);
			}
			StartCoroutine(set_money(gold, assets, 0, jianghun, curexp));
			yield break;
		}

		if (jianghun > 0)
		{
			UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("comm_warmming_getjianghun") + jianghun);
			if (!BattlerUI.inbattle)
			{
				_System.music_manager.Play_effect(music_name.coin);
			}
			StartCoroutine(set_money(gold, assets, reputation, 0, curexp));
			yield break;
		}

		if (curexp > 0)
		{
			UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("comm_warmming_getexp") + curexp);
			yield break;
		}

	}


	public static ISFSObject g_openedBuilding;


	/// <summary>
	/// Replays the deferred queue with zero resource deltas.
	/// </summary>
	public void SetTaskTip()
	{
		StartCoroutine(SetTaskTip(battle_task_fin, 0, 0, 0, 0, 0));
	}


	/// <summary>
	/// With nothing to show, it first leaves if BattlerUI is open, keeping level_up pending.
	/// Otherwise it shows the level-up popup and the resource tips, or on the first packet requests
	/// user info and clears firsttime_in. With entries present it waits one second and drains the
	/// queue if BattlerUI was absent at the start. It then shows the list; when a blocking window
	/// appears, it queues the current entry and stops.
	/// </summary>
	public IEnumerator SetTaskTip(ISFSArray list, long gold, long assets, long reputation, long jianghun, int curexp)
	{
		int count = battle_task_fin.Count;
		Transform bat_ui = UISystemManager.uiManager.transform.FindChild("BattlerUI");
		if (list.Count == 0 && count == 0)
		{
			if (bat_ui)
			{
				yield break;
			}
			if (level_up)
			{
				UISystemManager.uiManager.load_level_up(0.2f);
				level_up = false;
			}

			if (!UIManager.firsttime_in)
			{
				StartCoroutine(set_money(gold, assets, reputation, jianghun, curexp));
			}
			else
			{
				_System.netWorld.SendQuestionScenceInfo("Info.getUserInfo", false, true);
				UIManager.firsttime_in = false;
			}
			yield break;
		}
		yield return new WaitForSeconds(1.0f);
		// Recounted after the wait because more entries may have been queued meanwhile.
		count = battle_task_fin.Count;
		if (count > 0 && bat_ui == null)
		{
			for (int i = 0; i < count; i++)
			{
				ISFSObject task_re = battle_task_fin.GetSFSObject(i);
				load_misson_complate(task_re, i);
			}
			ISFSArray arr = new SFSArray();
			battle_task_fin = arr;
		}

		for (int i = 0; i < list.Count; i++)
		{
			ISFSObject task_re = list.GetSFSObject(i);
			if (UISystemManager.uiManager.transform.FindChild("BattlerUI") || UISystemManager.uiManager.transform.FindChild("mission_complate"))
			{
				battle_task_fin.AddSFSObject(task_re);
				yield break;
			}
			load_misson_complate(task_re, i);
		}
	}

	/// <summary>
	/// Instantiates a task-completion window under the UI root. Its z is the prefab's z minus the z
	/// of any window already found. Renaming it with the index, such as "mission_complate2" for i
	/// 2, and shifting z by 10*i keeps later lookups and stacked windows apart.
	/// </summary>
	public void load_misson_complate(ISFSObject task_re, int i)
	{
		Transform tran = UISystemManager.uiManager.transform.FindChild("mission_complate");
		float z = 0;
		if (tran != null)
		{
			z = tran.localPosition.z;
		}
		//效果//
		GameObject obj = Resources.Load(UISystemManager.uiManager.mission_complate) as GameObject;
		GameObject effect_painting = Instantiate(obj) as GameObject;

		// Same as the original comment: without it the name would end in "(Clone)" and the
		// FindChild below would not match.
		effect_painting.name = obj.name; //这里必须要做，否则上面还会生成带（clone）的任务框


		effect_painting.transform.parent = UISystemManager.uiManager.transform;
		effect_painting.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z - z);
		effect_painting.transform.localScale = Vector3.one;
		effect_painting.name = obj.name;
		obj = null;

		Transform mis = UISystemManager.uiManager.transform.FindChild("mission_complate");
		mis.name = mis.name + i.ToString();
		Vector3 old = mis.localPosition;
		old.z += 10 * i;
		mis.localPosition = old;
		mission_complate_manager mis_n = mis.GetComponent<mission_complate_manager>();

		mis_n.set_info(task_re);
	}

	//处理资源数字
	public void SetMoney(UILabel tex, long money)
	{
		if (money > 9999999)
		{
			tex.text = (money / 1000000).ToString() + MutliLanguage.GetText("mil_tip");
		}
		else if (money > 999999)
		{

			long mil_l = money % 1000000;
			long mil_s = mil_l / 1000;
			long mil_f = money % 1000;

			tex.text = (money / 1000000).ToString() + "," + o_change(mil_s) + "," + o_change(mil_f);
		}
		else if (money > 999)
		{
			tex.text = (money / 1000).ToString() + "," + o_change(money);
		}
		else
		{
			tex.text = money.ToString();
		}
	}

	/// <summary>
	/// Zero-pads the last three digits, for example 7 gives "007" and 1000 gives "000".
	/// </summary>
	string o_change(long money)
	{
		long mil_f = money % 1000;
		string f = string.Empty;
		if (mil_f == 0)
		{
			f = "000";
		}
		else if (mil_f < 10)
		{
			f = "00" + mil_f.ToString();
		}
		else if (mil_f < 100)
		{
			f = "0" + mil_f.ToString();
		}
		else
		{
			f = mil_f.ToString();
		}
		return f;
	}

	#region 世界boss

	/// <summary>
	/// True only when this user and role opened the world boss and its state is not 2; a missing
	/// mainData or userId -1 counts as no data.
	/// </summary>
	public bool isShowBoss()
	{

		if (mainData == null || mainData.userId == -1)
		{
			return false;
		}

		//开启世界boss的人 并且 世界boss开启
		if (mainData.userId != mainData.worldBossInUserId || mainData.userRoleId != mainData.worldBossInUserRoleId || mainData.worldBossState == 2)
		{
			return false;
		}
		return true;
	}
	/// <summary>
	/// 判断其他玩家 开启世界boss
	/// </summary>
	/// <param name="userID">User I.</param>
	/// <param name="userRoleID">User role I.</param>
	public bool isShowBoss(int userID, int userRoleID)
	{
		if (mainData == null || mainData.userId == -1)
		{
			return false;
		}

		//开启世界boss的人 并且 世界boss开启
		if (userID != mainData.worldBossInUserId || userRoleID != mainData.worldBossInUserRoleId || mainData.worldBossState == 2)
		{
			return false;
		}
		return true;
	}
	#region boss关卡

	//世界boss阶段，是否开启
	public bool isBossStart()
	{
		if (mainData.worldBossState == 1)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// If the boss is not started, it asks the server for the latest state. If the player owns the
	/// boss, it refreshes main data. Otherwise it visits the friend who opened it.
	/// </summary>
	public void ClickBossBtn_Go()
	{
		if (!isBossStart())
		{
			//检测最新状态
			_System.netWorld.SendQuestionScenceInfo("WorldBoss.getWorldBossState", false, true);
			return;
		}
		//进入自己开启的 boss
		if (isShowBoss())
		{
			_System.netWorld.SendQuestionScenceInfo("User.mainData", false, true);
			return;
		}

		SFSObject sfs = new SFSObject();
		sfs.PutInt("friendRoleId", mainData.worldBossInUserRoleId);
		sfs.PutInt("friendUserId", mainData.worldBossInUserId);
		_System.netWorld.Sendqestion("Friend.visitFriend", sfs, true);
	}
	#endregion


	/// <summary>
	/// A null or empty array shows nothing.
	/// </summary>
	private void hero_levelup(ISFSArray result)
	{
		if (result == null) return;
		int count = result.Count;
		if (count == 0)
		{
			return;
		}
		string[] des = new string[count];
		for (int i = 0; i < count; i++)
		{
			des[i] = result.GetUtfString(i);
		}
		StartCoroutine(set_lp(des));
	}

	/// <summary>
	/// Shows the first message with a colour tag, waits 0.5 seconds, then restarts with the rest;
	/// three messages appear at 0, 0.5 and 1.0 seconds.
	/// </summary>
	private IEnumerator set_lp(string[] des)
	{
		int count = des.Length;
		if (count == 0)
		{
			yield break;
		}
		UISystemManager.uiManager.Load_Tx_Warming("[00aeef]" + des[0]);
		if (count == 1)
		{
			yield break;
		}
		string[] new_des = new string[count - 1];
		for (int i = 0; i < count - 1; ++i)
		{
			new_des[i] = des[i + 1];
		}
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(set_lp(new_des));
	}

	#endregion
}
