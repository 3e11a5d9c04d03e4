/*
 * Drives the UI root. Start records the camera size, shows the server chooser and builds the
 * routing tables. GetCurLoadUI turns a request or panel name into a prefab name, returns if that
 * panel is already a child, and calls SetCamera, which switches cameras and removes the tracked
 * panel. It then calls StartShowUI, which instantiates the new panel, caches its component and
 * tracks it in deleTran and deledTran for the next switch. Alongside this run a queue of toast
 * messages, a one-second sweep countdown, auto-challenge boss timers, and helpers that load
 * prefabs once under a parent or set layers and NGUI widget states.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Sfs2X.Entities.Data;

public partial class UIManager:MonoBehaviour {
	/// <summary>
	/// battler UI的名称
	/// </summary>
	private const string battlerName = "BattlerUI";
	/// <summary>
	/// Each constant is both a prefab name under LoadPath and the child name that the accessors and
	/// FindChild checks search for, so it must match the name given to the instance.
	/// </summary>
	private const string _chatName="_Chat";
	private const string _bagName="Bag";
	private const string _friendName="Friend";
	private const string _visitName="Visit_UI";
	private const string _visitCompareName="Visit_Compare_UI";
	private const string _mailName="Mail";
	private const string _djtName="DJT";
	private const string _mainUI="Main_UI";
	private const string _gdName="Ground";
	private const string _sbfName="SBF";
	private const string _duplicateName="Duplicate";
	private const string _rankingName="_Ranking";
	private const string _armyName="ArmyGroup";
	private const string _battleRewardName="BattleReward";
	private const string _xunbaoName="XB_UI";
	private const string _yzName="YZ";
	private const string _taskName="_Task";
	private const string _ActiveMissionName="ActiveMission";
	private const string _AnnouncementName="Announcement";
	private const string _freshman_bookName="freshman_book_new";
	private const string _luckytreeName = "LuckyTreeUI";
	private const string _freshman_instrustionName = "freshman_instrustion";
	public const string _comBatName="CombatWindow";
	public const string _armyWarName="Armywar";//公会戰
	public const string _legionResourceWarName = "LegionResourceWar";//最強軍團
	public const string _worldBossName="WorldBossInfoUI";
	public const string _activityName="Activity_UI";
	private const string _ArmyBossName="ArmyBossInfo";
		
		
	private const string _ArmyBossCallName="ArmyBoss";
	private const string _worldBossTipName="WorldBossTip";
	public const string _heroDungeonsName="HeroDungeons";
	public const string _SaoDangName="SaoDang";
	public const string _Common_rankName="Common_rank";
	private const string _ystName="YST";
	private const string _searchheroName="SearchHero";
	private const string _GamblingName="Gambling";
		
	/// <summary>
	/// Prefix added to Resources paths for panels and sub-panels.
	/// </summary>
	[SerializeField]
	private string LoadPath;//读取的路径
	private Transform onself;//自己的坐标
	/// <summary>
	/// The panel that the next DeleteObJ destroys.
	/// </summary>
	public Transform deleTran;
	/// <summary>
	/// StartShowUI sets it to the same panel as deleTran and destroys it before creating the next
	/// panel, unless the request is WorldBoss.getWorldBossInfo.
	/// </summary>
	public Transform deledTran;//被删除的

	public static bool firsttime_in=true;
	/// <summary>
	/// Static screen-click gate. StartShowUI sets it true for the main, visit and world boss panels
	/// and false for every other panel.
	/// </summary>
	public static bool isClickScreen=false;

	public string jump_ui;
	public int tips_step=0;
	public bool tips_lock=false;//是否不能跳
		
	public static bool worldboss_lock=false;
	public static bool legiondboss_lock=false;
	public static bool new_man_in=false;
	
	
	public int InnerCity_ChengID=-1;
	public int InnerCity_ChooseID=-1;
	
	
	
	public string taskid;
	
	public GameObject tx_warm;
	public string mission_complate;
	public string level_up_g;//升級時彈出的背景
	public string main_ui;
	public UISprite ClickScenceEff;


	public Camera tip_cam_p;
	public float click_wait=0.0f;
	public Transform bossInfoUI;
	public GameObject LoadUI_child;//正在讀取物件
	/// <summary>
	/// 自動戰鬥的時間
	/// </summary>
	public int legion_boss_time=0;
	int world_boss_time=0;
	
	
	public static int ContryInfoType = 1;//全國目前遊玩人數妳 =1 4大陣營顯示=2

	public ShowTip ShowTipManager;
	public GameObject m_uiSwitchLoading;
	
	[SerializeField]
	private JumpManager jump_manager;
	public ISFSArray saodang_monsters;
	/// <summary>
	/// Clears still to send in the sweep countdown; Saodang_go lowers it by one per request.
	/// </summary>
	public int Saodang_Times=0;
	public int times=0;
	Vector3 size=Vector3.one;
	public string enemy_head=string.Empty;
	public Dictionary<int,ISFSObject> saodang_list=new Dictionary<int, ISFSObject>();
	/// <summary>
	/// The camera size is captured first because Shak restores to it. The tables must exist before
	/// any GetCurLoadUI call. LoadChooseServer parents to transform directly, so it does not need
	/// onself, which is set afterwards.
	/// </summary>
	void Start()
	{
		UIComponentMoveManager.MyScreenSize=UISystemManager.Instance.GetComponent<UIComponentMoveManager>()._camera.orthographicSize;
		LoadChooseServer();
		SetUIMessage();
		SetSingleInterface();
		SetreturnName();
		onself=transform;
		ShowTipManager=transform.GetComponent<ShowTip>();
	}
	/// <summary>
	/// Instantiates the login server chooser under this object and stops the loading indicator.
	/// </summary>
	void LoadChooseServer()
	{
		GameObject g=Resources.Load("UI/Login/ChooseServer")as GameObject;
		GameObject t=Instantiate(g)as GameObject;
		t.name=g.name;
		t.transform.parent=transform;
		t.transform.localPosition=g.transform.localPosition;
		t.transform.localScale=g.transform.localScale;
		UISwitchLoading.StopLoading();
	}
	IEnumerator caching_deb()
	{
		yield return new WaitForSeconds(5);
		StartCoroutine(caching_deb());
		long freeSpace=UnityEngine.Caching.maximumAvailableDiskSpace/1048576;
	}
	
	/// <summary>
	/// One tick per second. When time_count reaches perusetime, one clear request is sent for the
	/// current city IDs and the counter resets. When SaoDang.times hits 0, all sweep state resets
	/// and a finished toast shows. Saodang_Times 3 with perusetime 5 gives times 15: requests go
	/// out on ticks 6, 11 and 16, and tick 16 also ends the run.
	/// </summary>
	public IEnumerator Saodang_go()
	{
		if(!SaoDang.time_can_go)
			yield break;
		if(global::SaoDang.time_count>=global::SaoDang.perusetime)
		{
			Saodang_Times--;
			SFSObject o=new SFSObject();
			o.PutInt("mainId",InnerCity_ChengID);
			o.PutInt("subId",InnerCity_ChooseID);
			_System.netWorld.Sendqestion("Dungeons.clearStrongHoldOnce",o,false);


			global::SaoDang.time_count=0;
		}

		// The countdown display refreshes only while the SaoDang panel is a child.
		Transform tran=UISystemManager.uiManager.transform.FindChild(_SaoDangName);
		if(tran!=null)
		{
			UISystemManager.uiManager._SaoDang.set_tme();
		}

		if(global::SaoDang.times==0)
		{
			Saodang_Times=0;
			InnerCity_ChengID=-1;
			InnerCity_ChooseID=-1;
			global::SaoDang.time_can_go=false;
			saodang_list.Clear();
			global::SaoDang.saodang_last=true;
			global::SaoDang.SaodangTimesSave=0;
			UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("saodang_over"),1);
			yield break;
		}

		
		yield return new WaitForSeconds(1);
		global::SaoDang.times--;
		global::SaoDang.time_count++;
		StartCoroutine(Saodang_go());
	}
	/// <summary>
	/// times counts seconds: the number of clears times the seconds per clear.
	/// </summary>
	public void SetChange_SaodangTimes()
	{
		global::SaoDang.times=Saodang_Times*SaoDang.perusetime;
		global::SaoDang.time_count=0;
	}
	/// <summary>
	/// 能夠點擊屏幕空白事件
	/// </summary>
	public void sure_click_screen()
	{
		isClickScreen=true;
	}
	//切換場景點擊事件
	public void load_level_up(float time=0.2f)
	{
		StartCoroutine(level_up(time));
	}
	/// <summary>
	/// Waits time, then instantiates the prefab at path level_up_g under this object.
	/// </summary>
	IEnumerator level_up(float time=0.2f)
	{
		yield return new WaitForSeconds(time);
		//只有在剛進遊戲的時候，才會出現黑塊，或者其他的背景等地等。
		GameObject g=Resources.Load(level_up_g)as GameObject;
		load_gameobject(g);
	}
	/// <summary>
	/// Places the copy at the prefab's local position with unit scale, named after the prefab.
	/// Show_Warmming relies on this name to find the new toast.
	/// </summary>
	void load_gameobject(GameObject g)
	{
		GameObject zj=Instantiate(g)as GameObject;
		zj.name=g.name;
		zj.transform.parent=transform;
		zj.transform.localPosition=g.transform.localPosition;
		zj.transform.localScale=new Vector3(1,1,1);
		zj.name=g.name;
	}
	/// <summary>
	/// 打開本地攝像機
	/// </summary>
	/// <returns>The cam.</returns>
	public IEnumerator open_cam()
	{
		yield return new WaitForSeconds(0.5f);
		_System.Instance.SetScenceCamera(true,true);
		NetWorld.OneType=0;
		StopCoroutine("open_cam");
	}

	
	public void GetLoadUI(string name)
	{
		

	}
	/// <summary>
	/// Loads LoadPath plus the UIName field set by GetCurLoadUI; _name matters only for the world
	/// boss info case. A missing prefab returns null and leaves the previous panel in place.
	/// Otherwise the previous panel is destroyed, except for WorldBoss.getWorldBossInfo, which
	/// opens on top of it.
	/// </summary>
	GameObject StartShowUI(string _name)
	{
		
		GameObject g=Resources.Load(LoadPath+UIName)as GameObject;
		if(g==null)
			return null;
		if(deledTran!=null)
		{
			if(_name!="WorldBoss.getWorldBossInfo")
				Destroy(deledTran.gameObject);
		}
		GameObject play=Instantiate(g)as GameObject;
		play.transform.parent=transform;
		play.transform.name=UIName;
		play.layer=8;
		play.transform.localPosition=new Vector3(0,0,0);
		play.transform.localScale=new Vector3(size.x,size.y,1);
		// Caches the component for names that have an accessor. Names without a case, such as Mail
		// or Visit_UI, are found later by the accessor's search.
		switch(UIName)
		{
		case _mainUI:
			_mainInfo=play.GetComponent<Main_Info>();
			UICheckbox.current=null;
			break;
		case battlerName:
			battlerUI=play.GetComponent<BattlerUI>();
			break;
		case _chatName:
			_chat=play.GetComponent<ChatManager>();
			break;
		case _bagName:
			_bag=play.GetComponent<BagManager>();
			break;
		case _djtName:
			_djt=play.GetComponent<DJTManeger>();
			break;
		case _gdName:
			_gd=play.GetComponent<GDManager>();
			break;
		case _sbfName:
			_sbf=play.GetComponent<SBFManager>();
			break;
		case _duplicateName:
			_duplicate=play.GetComponent<Duplicate>();
			break;
		case _rankingName:
			_ranking=play.GetComponent<RankManager>();
			break;
		case _battleRewardName:
			_battleReward=play.GetComponent<BattleRewardManager>();
			break;
		case _xunbaoName:
			_xunbao=play.GetComponent<XBManager>();
			break;
		case _yzName:
			_yz=play.GetComponent<YZManager>();
			break;
		case _taskName:
			_task=play.GetComponent<TaskManager>();
			break;
		case _ActiveMissionName:
			_ActiveMission=play.GetComponent<ActiveMissionManager>();
			break;
		case _AnnouncementName:
			_Announcement=play.GetComponent<AnnouncementManager>();
			break;
		case _freshman_bookName:
			_freshman_book=play.GetComponent<FreshManBookManager>();
			break;
		case _luckytreeName:
			_luckytree=play.GetComponent<LuckyTreeManager>();
			break;
		case _freshman_instrustionName:
			_freshman_instrustion=play.GetComponent<freshman_instrustion>();
			break;
		case _worldBossName:
			_worldBoss=play.GetComponent<WorldBossManager>();
			break;
		case _activityName:
			_activity=play.GetComponent<Activity_Manager>();
			break;
		case _ArmyBossName:
			_armyBoss=play.GetComponent<ArmyBossInfo>();
			break;
		case _ArmyBossCallName:
			_armyBosscall=play.GetComponent<ArmyBossCall>();
			break;
		case _worldBossTipName:
			_worldBossInfo=play.GetComponent<WorldBossTip>();
			break;
		case _heroDungeonsName:
			_heroDungeons=play.GetComponent<DupHeroManager>();
			break;
		case _SaoDangName:
			_SaoDang=play.GetComponent<SaoDang>();
			break;
		case _Common_rankName:
			_Common_rank=play.GetComponent<Common_rank>();
			break;
		case _ystName:
			_yst=play.GetComponent<YSTManager>();
			break;
		case _GamblingName:
			_gambling=play.GetComponent<GamblingManager>();
			break;
		default:
			break;
		}
		// The world boss info panel goes into bossInfoUI instead of deleTran, so DeleteObJ leaves
		// it alone. SetCamera removes it on battle requests and in the default case.
		if(_name=="WorldBoss.getWorldBossInfo")
		{
			bossInfoUI=play.transform;
		}
		else
		{
	
			deleTran=play.transform;
			deledTran=deleTran;
		}
			
		if(UIName==_mainUI||UIName==_visitName||UIName==_worldBossName)
		{
			UIManager.isClickScreen=true;
			ScenceManager.isClickScenceBuilding=true;
		}
		else
		{
			UIManager.isClickScreen=false;
			ScenceManager.isClickScenceBuilding=false;
		}
		g=null;
		return play;
	}
	IEnumerator StartCreateUi(string _name)
	{
		yield return StartShowUI(_name);
	}

	/// <summary>
	/// Prefab name resolved by the latest GetCurLoadUI call; StartShowUI reads it.
	/// </summary>
	String UIName=string.Empty;
	/// <summary>
	/// Does nothing during battle apart from turning the loading display off. SingleInterface names
	/// are used as they are; other names go through GetUIName and then UIMessage, and an unknown
	/// key returns silently. "Tool.useItem" resolves to "Tool" and then to "Bag". The already-open
	/// check uses the part after the last slash, so "Activity/MoneyGo_UI" is checked as
	/// "MoneyGo_UI". With fromSendRequest, a battler result is skipped.
	/// </summary>
	public void GetCurLoadUI(string _name,bool fromSendRequest=false)
	{
		if(BattlerUI.inbattle)
		{
			Debug.Log("战斗中");
			_System.netWorld.SetLoading(false,false);
			return;
		}
		if(SingleInterface.Contains(_name))
		{
			UIName=_name;
		}
		else
		{
			if(!UIMessage.ContainsKey(GetUIName(_name)))
				return;
			UIName=UIMessage[GetUIName(_name)];
		}
		//check if it's already have been exist
		string uiName=UIName;
		int indexOfSlash=uiName.LastIndexOf('/');
		if(indexOfSlash!=-1)
		{
			uiName=uiName.Substring(indexOfSlash+1);
		}
		if(onself.FindChild(uiName)!=null)
		{
			return;
		}
		if(fromSendRequest)
		{
			if(UIName==battlerName)
			{
				return;
			}
		}
		if(UIName==_mainUI||UIName==_visitName)
		{
			//当是直接点竞技场是，会关闭掉loading，这里再判断一次，直接点竞技场的流程是不会执行到这里的，所以是安全的，也可以避开很多BUG，具体哪些流程，大神建议少动。
			if(_System.scence==null)
			{
				// Shows the big loading screen before main or visit when no scene exists yet.
				UISwitchLoading.StartBigLoading();
			}
		}
		if(BattlerUI.inbattle)
		{
			Debug.Log("in");
			_System.battle.actionInfo.ClearAllBattleInfo();
			UISystemManager.uiManager.jump_ui=string.Empty;
			BattlerUI.inbattle=false;
		}
			// SetCamera runs first so the old panel is removed and its cache cleared before
			// StartShowUI records the new one.
			SetCamera(_name);
			StartShowUI(_name);
			// After the main UI appears, resources are released and collected 0.5 s later. World
			// boss info requests skip this.
			if(_name!="WorldBoss.getWorldBossInfo"&&UIName==_mainUI)
				StartCoroutine(DestroyResourceRoutine());
	}
	IEnumerator DestroyResourceRoutine()
	{
		yield return new WaitForSeconds(0.5f);
		UpdateSystem.DestroyResource();
		System.GC.Collect();
	}
	/// <summary>
	/// 设置相机
	/// </summary>
	public void SetCamera(string _name)
	{
		
		
		switch(_name)
		{
		case "Friend.visitFriend":
		case "Friend.getOptionInfo":
			// Captured before the scene camera is switched on, so CameraMove starts only if a
			// scene already existed.
			bool cameractl=true;
			if(_System.scence==null)
			{
				cameractl=false;
			}
			_System.Instance.SetScenceCamera(true,true);
			NetWorld.OneType=1;
			_System.Instance.SetBattleCamera(true);//在点击主界面的，时候才使用，是未登录的时候设置相机false
			DeleteObJ();
			DeleteLoadUI();
			if(cameractl)
			{
				Camera cam=_System.Instance.ScenceCamera;
				if(cam!=null)
				{
					cam.GetComponent<CameraMove>().StartCameraInit();
				}
			}

			break;
		case "Friend.sendAddRequest":
		case "LuckyTree.getDropDownReward":
		case "LuckyTree.getLuckyTreeInfo":
		case "User.createUserRole":
		case "WorldBoss.pickupWorldBossDeadReward":
			DeleteObJ();
			break;
		case "Challenge.getFightReplay":
		case "LegionWar.getLegionWarFightingData":
		case "CampTeamWar.getCampTeamWarFightingData":
		case "HeroQuest.challenge":
		case "EliteQuest.challenge":
		case "BeastQuest.challenge":
		case "FiremountainWar.challenge":
		case "Dungeons.attackMaster":
		case "Dungeons.attackHeroDungeons":
		case "Palace.challengeConstellation":
		case "Challenge.challenge":
		case "Dungeons.attackStrongHold":
		case "Battle.getHeader":
		case "WorldBoss.challageWorldBoss":
		case "LegionBoss.challageLegionBoss":
		case "Battle.show":
			NetWorld.OneType=1;
			_System.Instance.SetBattleCamera(true);//在点击主界面的，时候才使用，是未登录的时候设置相机false
			_System.Instance.SetScenceCamera(false,false);
			_System.battle.showRole.DestroyShoeRoleMod();
			DeleteObJ();
			if(bossInfoUI!=null)
			{
				Destroy(bossInfoUI.gameObject);
				bossInfoUI=null;
			}
			break;
		case "User.mainData":
		case "User.loginData":
			_System.Instance.SetScenceCamera(true,true);
			_System.Instance.SetBattleCamera(false);
			NetWorld.OneType=0;
			DeleteObJ();
			DeleteLoadUI();
			break;
		case "WorldBoss.getWorldBossInfo":
			
			break;
		default://关闭相机使用
			DeleteObJ();
			NetWorld.OneType=1;
			_System.Instance.SetScenceCamera(false,false);
			if(bossInfoUI!=null)
			{
				DestroyResources(bossInfoUI.gameObject);
				bossInfoUI=null;
			}
			DeleteLoadUI();
			break;
		}
	}
	public void InstrRecordTransform()
	{
		StartCoroutine(InstrRecord());
	}
	/// <summary>
	/// Opens the Duplicate panel, requests its page, adds an InnerCity child under it, then
	/// requests the strong hold page for Duplicate.ClickChengID. It expects GetCurLoadUI to have
	/// produced the panel; if GetCurLoadUI returned early, duplicate is null here.
	/// </summary>
	IEnumerator InstrRecord()
	{
		yield return UISwitchLoading.StartLoading();//切换场景需要加这行代码，防止场景切入鼠标马上点击而切到其它场景
		GetCurLoadUI(_duplicateName);
		_System.netWorld.SendQuestionScenceInfo("Dungeons.getDungeonsPage");
		yield return GetJumpLoadUI(_duplicateName,duplicate.transform,"InnerCity");//加载buttom都面
		SFSObject o=new SFSObject();
		o.PutInt("mainid",Duplicate.ClickChengID);
		_System.netWorld.Sendqestion("Dungeons.getStrongHoldPage",o,false);
	}
	/// <summary>
	/// The enumerator comes from UISystemManager.uiManager but runs as a coroutine of this
	/// component.
	/// </summary>
	public void set_jump_dup(int id)
	{
		UIManager ui=UISystemManager.uiManager;
		StartCoroutine(ui.InstrRecord(id));
	}
	/// <summary>
	/// Instrs the record.打開進階副本界面
	/// </summary>
	/// <returns>The record.</returns>
	IEnumerator InstrRecord(int id)
	{
		yield return UISwitchLoading.StartLoading();//切换场景需要加这行代码，防止场景切入鼠标马上点击而切到其它场景
		GetCurLoadUI(_duplicateName);
		_System.netWorld.SendQuestionScenceInfo("Dungeons.getDungeonsPage");
		Debug.Log("in");
		yield return GetJumpLoadUI(_duplicateName,duplicate.transform,"InnerCity");//加载buttom都面
		Duplicate.ClickChengID=id;
		SFSObject o=new SFSObject();
		o.PutInt("mainid",Duplicate.ClickChengID);
		Debug.Log("asdf");
		_System.netWorld.Sendqestion("Dungeons.getStrongHoldPage",o,false);
	}
	Dictionary<float,Transform> getwarm_list()
	{
		return warm_save_list;
	}
	
	
	//即時戰報
	public void Load_Tx_Warming_auto(string tex,int type)
	{
		if(iswarmming)
		{
			int count=warmming_txs.Length+1;
			string[]	tex1=new string[count];
			int[] types=new int[count];
			for(int i=0;i<count-1;i++)
			{
				tex1[i]=warmming_txs[i];
				types[i]=warmming_types[i];
			}
			tex1[count-1]=tex;
			
			types[count-1]=type;
			warmming_txs=tex1;
			
			warmming_types=types;
		}
		else
		{
			StartCoroutine(warmming_Wait(tex,type,0.3f));
		}

	}
	/// <summary>
	/// iswarmming is true while a cycle runs. warmming_txs and warmming_types are a FIFO kept at
	/// equal length.
	/// </summary>
	bool iswarmming=false;
	bool txs_using=false;
	string temp_tex;
	bool rewarming=false;
	string[] warmming_txs=new string[0];
	int[] warmming_types=new int[0];
	/// <summary>
	/// Shows one toast, waits, then starts the next cycle with the head entry. StartCoroutine runs
	/// the new cycle up to its first yield straight away, so the head is shown before the arrays
	/// shrink, and the shrink drops that same entry. ["B","C"] shows B and leaves ["C"].
	/// </summary>
	IEnumerator warmming_Wait(string tex,int type,float wait_time)
	{
		iswarmming=true;
		Show_Warmming(tex,type);
		yield return new WaitForSeconds(wait_time);
		if(warmming_txs.Length>0)
		{
			
			StartCoroutine(warmming_Wait(warmming_txs[0],warmming_types[0],wait_time));
			int count=warmming_txs.Length-1;
			string[] tex_temp=new string[count];
			int[] temp=new int[count];
			for(int i=1;i<warmming_txs.Length;i++)
			{
				tex_temp[i-1]=warmming_txs[i];
				temp[i-1]=warmming_types[i];
			}
			warmming_types=temp;
			warmming_txs=tex_temp;
		}
		else
		{
			iswarmming=false;
		}
	}
	//即時戰報
	public void Load_Tx_Warming(string tex,int type=1)
	{
		if(tex==string.Empty)
			return;
		Load_Tx_Warming_auto(tex,type);
	}
	
	public void Warm_Less_gold()
	{
		Load_Tx_Warming("元寶不足",2);
	}
	/// <summary>
	/// goodsindex and goodscount are parallel arrays. The currency entries gold, assets, reputation
	/// and jianghun are skipped, and every other index is looked up in toolinfo for its display
	/// name. An item with count 2 shows "&lt;name&gt; x2".
	/// </summary>
	public void Warm_get_item(ISFSObject reward)
	{
		string []saohdang_items=reward.GetUtfStringArray("goodsindex");
		int[] item_counts=reward.GetIntArray("goodscount");
		for(int i=0;i<saohdang_items.Length;i++)
		{
			string name=saohdang_items[i];
			if(name=="gold"||name=="assets"||name=="reputation"||name=="jianghun")
				continue;
			Tools t=_System.dateBase.toolinfo[name];
			name=t.name;
			Load_Tx_Warming(name+" x"+item_counts[i].ToString(),1);
		}
	}
	
	public ArrayList tx_warming=new ArrayList();
	/// <summary>
	/// Instantiates the toast prefab, creates the "warm_object" container on first use, moves the
	/// new toast into it and renames it to its text. Type 1 adds a green colour tag, and type 2 a
	/// red one plus an error sound. Any other type leaves the label text unchanged.
	/// </summary>
	public void Show_Warmming(string tex,int type)
	{
		load_gameobject(tx_warm);

		Transform parent1=transform.FindChild("warm_object");
		if(parent1==null)
		{
			GameObject g2=new GameObject();
			parent1=g2.transform;
			parent1.name="warm_object";
			parent1.transform.parent=transform;
			parent1.localPosition=Vector3.zero;
			parent1.localScale=Vector3.one;
		}
		
		Transform tran=UISystemManager.uiManager.transform.FindChild("tx_warm");
		tran.parent=parent1;
		UILabel tx=tran.GetComponent<tx_warm_manager>().tx;
		if(type==1)
		{
			tx.text="[00CC00]"+tex;
		}
		else if(type==2)
		{
			_System.music_manager.Play_effect(music_name.wrong);
			tx.text="[ff2222]"+tex;
		}
		tran.name=tex;
	}
	public void re_warm()
	{
	}
	IEnumerator rewarm()
	{
		Transform warm_g =transform.FindChild("warm_object");
		if(warm_g==null)
			yield break;
		int childcount=warm_g.childCount;
		if(childcount>0)
		{
			for (int i=0;i<childcount;i++)
			{
				yield return new WaitForSeconds(0.2f);
				if(warm_g.GetChild(i)!=null)
				{
					Transform tran=warm_g.GetChild(i);
					tran.gameObject.SetActiveRecursively(true);
					
				}
				
			}
		}
	}
	/// <summary>
	/// Destroys tran, then replaces the current panel with the chat panel and points deleTran at it
	/// so the next switch removes it. Private chat mode is selected, with the private unread count
	/// cleared.
	/// </summary>
	public void Friend_to_Chat(sender sinfo,Transform tran)
	{
		if(tran!=null)
		{
			DestroyResources(tran.gameObject);
		}
		name_link name=new name_link();
		name.sender_info=sinfo;
		DeleteObJ();
		GetLoadUI(transform,_chatName);
		ChatManager c=UISystemManager.uiManager.chatUI;
		deleTran=c.transform;
		c.setinfo(name);
		_System.chatDate.private_new_num=0;
		c.Set_chattype(Chat_Type.Private,c.transform,"private");
		Debug.Log("in");
		UISystemManager.uiManager.chatUI.delete_new_chat(Chat_Type.Private);
		c.change_sendType();
		Debug.Log("in");
	}
	public void jump_to_ui(jump_type type,jump_from from=jump_from.None)
	{
	 	jump_manager.Set_JumpUI(type,from);
	}
	/// <summary>
	/// Waits for the loading display, replaces the current panel with _name and tracks it, then
	/// adjusts tabs for some panels. For Ground, BuZhen_UI selects tab 2, General_UI tab 1 and
	/// anything else tab 0. YST with XQ_UI clicks through and stops there. YZ with SmartEarn
	/// selects tab 2 and loads EasyEarn_UI instead. Finally it loads sub_name from folder _name
	/// under the panel.
	/// </summary>
	public IEnumerator JumpToUI(string _name,string sub_name)
	{
		yield return UISwitchLoading.StartLoading();
		UISystemManager.uiManager.DeleteObJ();
		UISystemManager.uiManager.GetLoadUI(transform, _name);
		UISystemManager.uiManager.deleTran=transform.FindChild(_name);
		switch (_name)
		{
		case _gdName:
			int gd_tap_type=0;
			switch (sub_name)
			{
			case "BuZhen_UI":
				gd_tap_type=2;
				break;
			case "General_UI":
				gd_tap_type=1;
				break;
			}
			if(UISystemManager.uiManager.gdUI.GetComponent<TabManager_h>())
			{
				UISystemManager.uiManager.gdUI.GetComponent<TabManager_h>().set_first(gd_tap_type);
			}
			else
				Debug.LogError(	"找不到標簽");
			gdUI.DeleteObject();
			break;
		case _ystName:
			if(sub_name=="XQ_UI")
			{
				if(UISystemManager.uiManager.ystUI.GetComponent<TabManager_h>())
				{
					UISystemManager.uiManager.ystUI.Click_XQ();
					yield break;
				}
				else
					Debug.LogError(	"找不到標簽");
			}
			break;
		case _yzName:
			if(sub_name=="SmartEarn")
			{
				UISystemManager.uiManager.yzUI.GetComponent<TabManager_h>().set_first(2);
				sub_name="EasyEarn_UI";
			}
			break;
		default:
			break;
		}
		UISystemManager.uiManager.GetLoadUI(_name,transform.FindChild(_name),sub_name);
	}
	/// <summary>
	/// 获取相同的资源ui只获取一次
	/// </summary>
	/// <returns>The load U.</returns>
	/// <param name="_path">_path</param>
	/// <param name="parent">Parent.</param>
	/// <param name="_name">_name.</param>
	public Transform GetLoadUI(string _path,Transform parent,string _name,bool closeLoading=false)
	{
		if(parent.FindChild(_name)!=null)
			return null;
		GameObject n=Resources.Load(LoadPath+_path+"/"+_name)as GameObject;
		if(n==null)
			return null;
		GameObject obj=Instantiate(n.transform.gameObject)as GameObject;
		obj.transform.parent=parent;
		obj.layer=8;
		obj.transform.localScale=n.transform.localScale;
		obj.transform.localPosition=n.transform.localPosition;
		obj.transform.name=_name;
		n=null;
		if(closeLoading)
		{
			UISwitchLoading.StopLoading();
		}
		return obj.transform;
	}

	
	
	
	/// <summary>
	/// Gets the auto buttom boss.
	/// </summary>
	/// <param name="open">If set to <c>true</c> open.</param>
	/// <param name="name">Name.</param>
	public void auto_boss(bool open,int times,string name)
	{

		if(open)
		{
			
			if(name=="world")
			{
				StartCoroutine(autoboss(times,name));

			}
			else if(name=="legion")
			{
				legion_boss_time=times;
				StopCoroutine("auto_legion_boss");
				StartCoroutine("auto_legion_boss");
			}
		}
	}
	/// <summary>
	/// Ticks once per second and ends when time is negative or the lock for name is cleared. At 0
	/// it sends the auto challenge. Time 3 sends on the fourth tick and ends on the fifth, once
	/// time is -1.
	/// </summary>
	IEnumerator autoboss(int time,string name)
	{
		if(time<0||stop_autoboss(name))
		{
			yield break;
		}
		if(time==0)
		{
	
			if(name=="world")
			{
				_System.netWorld.SendQuestionScenceInfo("WorldBoss.autoChallageWorldBoss");

				
			}
			else if(name=="legion")
			{
				_System.netWorld.SendQuestionScenceInfo("LegionBoss.autoChallageLegionBoss");
				legiondboss_lock=false;
			}
		}
		yield return new WaitForSeconds(1);
		time--;

		StartCoroutine(autoboss(time,name));
	}
	/// <summary>
	/// Legion version driven by the legion_boss_time field. Sending clears legiondboss_lock, so the
	/// next tick exits.
	/// </summary>
	IEnumerator auto_legion_boss()
	{
		if(legion_boss_time<0||!legiondboss_lock)
		{
			yield break;
		}
		if(legion_boss_time==0)
		{
			
			_System.netWorld.SendQuestionScenceInfo("LegionBoss.autoChallageLegionBoss");
			legiondboss_lock=false;

		}
		yield return new WaitForSeconds(1);
		legion_boss_time--;
	
		StopCoroutine("auto_legion_boss");
		StartCoroutine("auto_legion_boss");
	}
	/// <summary>
	/// True when the lock for that name is cleared. Any name other than "world" or "legion" gives
	/// false.
	/// </summary>
	bool stop_autoboss(string name)
	{
		if((!worldboss_lock&&name=="world")||(!legiondboss_lock&&name=="legion"))
		{
			return true;
		}
		return false;
	}
	
	
	/// <summary>
	/// With a non-empty name it returns null if parent already has that child. A null or empty name
	/// skips the check and falls back to the prefab's name. Also returns null when the prefab is
	/// missing.
	/// </summary>
	public static Transform CreateAssestUnique(string _path,string name,Transform parent,GameLayer layer=GameLayer.UI)
	{
		if(name!=null&&name.Length>0&&parent.FindChild(name)!=null)
		{
			Debug.Log("parent find is not null!");
			return null;
		}
		GameObject n=Resources.Load(_path)as GameObject;
		if(n==null)
		{
			Debug.LogError("LoadUI is null--"+_path);
			return null;
		}
		GameObject obj=Instantiate(n.transform.gameObject)as GameObject;
		obj.layer=(int)layer;
		if(name==null||name==string.Empty)
		{
			name=n.name;
		}
		obj.transform.name=name;
		obj.transform.parent=parent;
		obj.transform.localScale=n.transform.localScale;
		obj.transform.localPosition=n.transform.localPosition;
		return obj.transform;
	}

	/// <summary>
	/// 获取跳转时相同的资源ui只获取一次
	/// </summary>
	/// <returns>The load U.</returns>
	/// <param name="_path">_path</param>
	/// <param name="parent">Parent.</param>
	/// <param name="_name">_name.</param>
	public bool GetJumpLoadUI(string _path,Transform parent,string _name)
	{
		if(parent.FindChild(_name)!=null)
		{
			Debug.Log("have");

			return false;
		}
		GameObject n=Resources.Load(LoadPath+_path+"/"+_name)as GameObject;
		if(n==null)
		{

			Debug.LogError("LoadUI is null--"+LoadPath+_path+"/"+_name);
			return false;
		}
		Debug.Log(LoadPath+_path+"/"+_name);
		GameObject obj=Instantiate(n.transform.gameObject)as GameObject;
		obj.transform.parent=parent;
		obj.layer=8;
		obj.transform.localScale=n.transform.localScale;
		obj.transform.localPosition=n.transform.localPosition;
		obj.transform.name=_name;
		n=null;
		return true;
	}
	/// <summary>
	/// 根據UI資料的不同從設置物件的layer
	/// </summary>
	/// <param name="_tran">_tran.</param>
	/// <param name="layer">Layer.</param>
	public void setlayer(Transform _tran,GameLayer layer)
	{
		_tran.gameObject.layer=(int)layer;
		int count=_tran.GetChildCount();
		if(count==0)
			return;
		for(int i=0;i<count;i++)
		{
			if(_tran.GetChild(i).gameObject.layer!=(int)layer)
				_tran.GetChild(i).gameObject.layer=(int)layer;
		}
	}
	
	/// <summary>
	/// Turns NGUI widgets and colliders on or off through the whole subtree. sweep decides
	/// whether the root itself changes, and the recursive calls pass false because each child was
	/// already set by its parent.
	/// </summary>
	public void set_enable(Transform _tran,bool enable=true,bool sweep=true)
	{
		if(_tran==null)
		{
			return;
		}
		int count=_tran.GetChildCount();
		if(sweep)
			Set_objectEnable(_tran,enable);
		if(count==0)
			return;
		for(int i=0;i<count;i++)
		{
			Transform child=_tran.GetChild(i);
			Set_objectEnable(child,enable);
			set_enable(child,enable,false);
		}
	}
	/// <summary>
	/// Turns each listed NGUI widget, panel or box collider on or off when present; other
	/// components are untouched.
	/// </summary>
	void Set_objectEnable(Transform tran,bool type)
	{
		if(tran.GetComponent<UIPanel>())
		{
			tran.GetComponent<UIPanel>().enabled=type;
		}
		if(tran.GetComponent<UILabel>())
		{
			tran.GetComponent<UILabel>().enabled=type;
		}
		if(tran.GetComponent<UISprite>())
		{
				tran.GetComponent<UISprite>().enabled=type;
		}
		if(tran.GetComponent<UISlicedSprite>())
		{
			tran.GetComponent<UISlicedSprite>().enabled=type;	
		}
		if(tran.GetComponent<BoxCollider>())
		{
			tran.GetComponent<BoxCollider>().enabled=type;
		}
		if(tran.GetComponent<UITexture>())
		{
			tran.GetComponent<UITexture>().enabled=type;
		}
	}
	/// <summary>
	/// 上下页切换页面方法(遊戲進入主界面更新主界面產生的消息,產生病保存,免費保存,桌面清除)
	/// </summary>
	public bool GetLoadUI(Transform parent,string _name ,bool closeLoading=false)
	{
		if(parent.FindChild(_name)!=null)
		{
			return false;
		}
		if(_name== _mainUI)
		{
			GameObject n=Resources.Load(main_ui)as GameObject;
			load_gameobject(n);
			
			return false;
		}
		GameObject g=Resources.Load(LoadPath+_name)as GameObject;
		if(g==null)
		{
			Debug.LogError("LoadUI is null--"+LoadPath+"/"+_name);
			return false;
		}
		LoadUI_child=Instantiate(g.transform.gameObject)as GameObject;
		LoadUI_child.transform.name=_name;
		LoadUI_child.transform.parent=parent;
		LoadUI_child.transform.localScale=g.transform.localScale;
		LoadUI_child.transform.localPosition=g.transform.localPosition;
		isClickScreen=false;
		g=null;
		if(closeLoading)
		{
			UISwitchLoading.StopLoading();
		}
		if(WeakGuide.isWeakGuide)
			WeakGuide.SetGuideObjShow(false);
		return true;

	}
	/// <summary>
	/// A nonzero offset on either axis places the window at (addPosx, addPosy) with the prefab's z,
	/// so (0,50) gives (0,50,z). (0,0) keeps the prefab's position.
	/// </summary>
	public void GetLoadWondows(string name,float addPosx=0,float addPosy=0)
	{
		GameObject g=Resources.Load(LoadPath+name)as GameObject;
		GameObject loadUI=Instantiate(g)as GameObject;
		loadUI.transform.name=g.name;
		loadUI.transform.parent=transform;
		if(addPosx==0&&addPosy==0)
			loadUI.transform.localPosition=g.transform.localPosition;
		else
			loadUI.transform.localPosition=new Vector3(addPosx,addPosy,g.transform.localPosition.z);
		loadUI.transform.localScale=g.transform.localScale;
		name = GetName(name);
		g=null;

	}
	/// <summary>
	/// Parents the window to tran at unit scale.
	/// </summary>
	public void GetLoadWondows(string name,Transform tran)
	{
		Debug.Log("in");
		GameObject g=Resources.Load(LoadPath+name)as GameObject;
		GameObject loadUI=Instantiate(g)as GameObject;
		loadUI.transform.name=g.name;
		loadUI.transform.parent=tran;
		loadUI.transform.localPosition=g.transform.localPosition;
		loadUI.transform.localScale=Vector3.one;
		name = GetName(name);
		g=null;
	}
	/// <summary>
	/// Instantiates under this object at unit scale and returns the new transform.
	/// </summary>
	public Transform GetLoadinstruction(string name)
	{
		GameObject g=Resources.Load(LoadPath+name)as GameObject;
		GameObject loadUI=Instantiate(g)as GameObject;
		loadUI.transform.name=g.name;
		loadUI.transform.parent=transform;
		loadUI.transform.localPosition=g.transform.localPosition;
		loadUI.transform.localScale=Vector3.one;
		name = GetName(name);
		g=null;
		return loadUI.transform;
	}
	
	public void CancelLegionWarTips()
	{
		// Restores the screen-click gate from lastScreenState.
		isClickScreen = lastScreenState;
	}
	public static Dictionary<float,Transform> warm_save_list=new Dictionary<float, Transform> ();

    public static bool lastScreenState = false ;
}
