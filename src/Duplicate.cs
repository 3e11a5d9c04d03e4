/*
 * Drives the dungeon map screen from server replies. SetDuplicate unpacks the main page into
 * duInfo, the challenge counters and the fire-hill block, then pushes ration and map data into the
 * DuInfo and duplicateBGInfo components under child names set in the inspector. The other Set*
 * methods handle narrower replies (city page, city master, levy queue, top-up, ration purchase);
 * each reads an ISFSObject and forwards a small record to a child component through
 * GetDuplicateChild, which only works once Awake has stored the transform. curRation is the
 * client's copy of the ration value. Static flags decide which challenge entries are unlocked,
 * per-user PlayerPrefs keys stop unlock banners from reappearing once set, and SetWeakGuide polls
 * every tenth of a second while the weak guide is active.
 */
using System.Collections;
using System.Collections.Generic;
using Debug = UnityEngine.Debug;
using UnityEngine;
using Sfs2X.Entities.Data;
using System.Collections.Generic;

/// <summary>
/// Sits on the dungeon screen root. Its child objects must exist for the lookups below to succeed:
/// Info, InnerCity, duplicateBG, Info/Challenge, and the names held in info, duplicateBG, ZhengjiUI
/// and strInnerCity.
/// </summary>
public class Duplicate : MonoBehaviour 
{
    /// <summary>
    /// Default used until a main-page reply carries autoRecoverTime; that value is then written
    /// into the Info tips label.
    /// </summary>
    public  int autoRecoverTime=5;
    /// <summary>
    /// Overwritten only when the main-page reply includes buyRationCost; otherwise this inspector
    /// value stands.
    /// </summary>
    public  int buyRationCost=200;
    public TweenScale m_heroDungeonsIcon;
    public BoxCollider m_heroDungeonsCollider;
    public UISlicedSprite m_heroDungeonsSprite;

    public TweenScale m_heroQuestIcon;
    public BoxCollider m_heroQuestCollider;
    public UISlicedSprite m_heroQuestSprite;

    /// <summary>
    /// Remaining attempts for hero, elite and beast quests in slots 0, 1 and 2. SetDuplicate fills
    /// them before haveChallenge reads them.
    /// </summary>
    private int[] ChallengeTimes = new int[3];
    public scoreReward score_reward = new scoreReward();
    [SerializeField]
    private Transform ChallagePanel,HeroChallengeBtn,EliteChallengeBtn,MonsterChallengeBtn;
    [SerializeField]
    private Transform FireHillObj;
    [SerializeField]
    private UILabel FireHillLevel;
    /// <summary>
    /// Static, so they outlive this screen. They must be set before Start and SetDuplicate run,
    /// because both read them to unlock or grey out entries.
    /// </summary>
    public static bool Herochallenge_state,Elitechallenge_state,Monsterchallenge_state,FireHill_state;
    public static bool first_set = true;
    public static bool hero_challenge_state = true;
    /// <summary>
    /// Starts true and is only ever cleared, by SetConBattleActive during guides.
    /// </summary>
    public bool conbattle_show=true;
    /// <summary>
    /// Snapshot of the main dungeon page. SetDuplicate fills it and passes it by value to the child
    /// components.
    /// </summary>
    public struct CDuplicateInfo
    {
        public int ration;	//当前繁荣度
        public int maxration;	//最大繁荣度
        public bool canlevy;	//是否可征集
        public int remaintime;	//多少分钟(总分钟数，服务端没有除以60)可征集
        //军团等级/军力等级不足不可征集
        public string levyTips;
        public int curfight;
        /// <summary>
        /// dungeons and status are forwarded unchanged to duplicateBGInfo.SetInfoComIn; this class
        /// never indexes them.
        /// </summary>
        public int[] dungeons;
        public int[] status;
        public int FireHillLevel;
        /// <summary>
        /// Maps master id to name. It is rebuilt from the master array on each SetDuplicate call.
        /// </summary>
        public Dictionary<int, string> masterMap;

    }
	
	//征集按钮上征集队列列表
	public struct CLevyRequest
	{
		public int id;//需要征集的位置（启用）
		public int ration;//需要征集的军力
		public int waittime;//还需要等待得时间（位置启用后等待多长时间后实现征集）
	}
	
	//补充按钮上的补充信息请求
	public struct CputLevyRequest
	{
		public int remaintime;//补满剩余时间
		public int ration;//还需要补充的军力
	}
	/// <summary>
	/// Handles the main page reply. Order matters here: duInfo and ChallengeTimes are filled before
	/// SetDuplicateMsg and haveChallenge consume them.
	/// </summary>
	public void SetDuplicate( ISFSObject _result )
	{
		duInfo.ration = _result.GetInt( "ration" );
		duInfo.maxration = _result.GetInt( "maxration" );
		duInfo.canlevy = _result.GetBool( "canlevy" );
		duInfo.remaintime = _result.GetInt( "remaintime" );
        duInfo.dungeons = _result.GetIntArray( "dungeons" );
        duInfo.status = _result.GetIntArray( "status" );
        duInfo.curfight = _result.GetInt("curfight");
        duInfo.levyTips = _result.GetUtfString("levyColdTips");
        duInfo.FireHillLevel = _result.GetInt("firemountainWarLevel");
        ISFSArray mider = _result.GetSFSArray("master");
        activeid = _result.GetInt("activityType");
        // autoRecoverTime is optional; when present, the tips label text is rebuilt with it.
        if (_result.ContainsKey("autoRecoverTime"))
        {
            autoRecoverTime = _result.GetInt("autoRecoverTime");
            
            UILabel obj = transform.FindChild("Info").GetComponent<DuInfo>().tips;
            // While ration is below maxration, the tip label is disabled, but its text is still
            // updated on the next line.
            if (duInfo.ration < duInfo.maxration)
            {
                obj.enabled = false;
            }
         
            obj.text = MutliLanguage.GetText("duplicate_text_auto_add", "" + autoRecoverTime);
        }
        if (_result.ContainsKey("buyRationCost"))
        {
            buyRationCost = _result.GetInt("buyRationCost");
        }
        // A fresh dictionary is created on each call, so masters from an earlier reply do not
        // linger. If the array repeats an id, the last name wins.
        duInfo.masterMap = new Dictionary<int, string>();
        foreach (ISFSObject mider_ISFSObject in mider)
        {
            int masterID = mider_ISFSObject.GetInt("id");
            string masterName = mider_ISFSObject.GetUtfString("name");
            duInfo.masterMap[masterID] = masterName;
        }
        // Brings the client copy in step with the server value before the UI is built.
        this.curRation = duInfo.ration;
        // The icon tween runs only when the reply's haveHeroDungeons is true.
        m_heroDungeonsIcon.enabled = _result.GetBool("haveHeroDungeons");
        ChallengeTimes[0] = _result.GetInt("heroQuestRemain");
        ChallengeTimes[1] = _result.GetInt("eliteQuestRemain");
        ChallengeTimes[2] = _result.GetInt("beastQuestRemain");
        // haveChallenge also writes the count badges, so it must follow the three ChallengeTimes
        // assignments.
        m_heroQuestIcon.enabled = haveChallenge();
		SetDuplicateMsg( duInfo );
        // FireHill_state gates the whole fire-hill block. When it is on, the label reads "Lv 3"
        // for level 3.
        if (!FireHill_state)
        {
            FireHillObj.gameObject.SetActiveRecursively(false);
        }
        else
        {
            FireHillObj.gameObject.SetActiveRecursively(true);
            FireHillLevel.text ="Lv "+ duInfo.FireHillLevel;
            // The per-user key is stored right after the banner is created, so the banner shows
            // only once for that user.
            if (!PlayerPrefs.HasKey(SdkInit.g_userName + "_HYS"))
            {
                Transform tran = UIManager.CreateAssestUnique("Guide/NewBuildingTitle", string.Empty, transform, GameLayer.UI);
                tran.GetComponent<NewBuildingTitle>().SetInfo(MutliLanguage.GetText("openView_huoyanshan"), "HYS", -1);
                tran.GetComponent<NewBuildingTitle>().SetRecvHandler("HYS");
                PlayerPrefs.SetInt(SdkInit.g_userName + "_HYS", 1);
            }
        }
	}
    /// <summary>
    /// Writes each unlocked mode's remaining count into the num badge of its button. It returns
    /// true if any mode is both unlocked and has a positive count. Example: hero unlocked with 0
    /// left and elite unlocked with 2 left gives an elite badge of "2", leaves the hero badge
    /// untouched, and returns true.
    /// </summary>
    private bool haveChallenge()
    {
        bool ret = false;
        if (Herochallenge_state && ChallengeTimes[0] > 0)
        {
            Transform num = HeroChallengeBtn.FindChild("num");
            num.GetComponentInChildren<UILabel>().text = ChallengeTimes[0].ToString();
            num.GetComponentInChildren<UISprite>().enabled =true;
            UISystemManager.uiManager.set_enable(num, true, true);
            ret = true;
        }
        if (Elitechallenge_state && ChallengeTimes[1] > 0)
        {
            Transform num = EliteChallengeBtn.FindChild("num");
            num.GetComponentInChildren<UILabel>().text = ChallengeTimes[1].ToString();
            num.GetComponentInChildren<UISprite>().enabled = true;
            UISystemManager.uiManager.set_enable(num, true, true);
            ret = true;
        }
        if (Monsterchallenge_state && ChallengeTimes[2] > 0)
        {
            Transform num = MonsterChallengeBtn.FindChild("num");
            num.GetComponentInChildren<UILabel>().text = ChallengeTimes[2].ToString();
            num.GetComponentInChildren<UISprite>().enabled = true;
            UISystemManager.uiManager.set_enable(num, true, true);
            ret = true;
        }
        return ret;
    }
    /// <summary>
    /// Last main-page snapshot; only SetDuplicate writes it.
    /// </summary>
    public CDuplicateInfo duInfo;
	/// <summary>
	/// Written by SetDuplicate, SetDuplicateChengInfo and SetBuyRation, each with the ration value
	/// from its reply.
	/// </summary>
	public int curRation; //服务端有自动增加的繁荣度，需要客户端记录繁荣度数值
    /// <summary>
    /// Handles the city page reply. The optional scoreReward block is copied into score_reward.
    /// Then curfight, ration, scores and master are forwarded to the inner city and the ration
    /// display.
    /// </summary>
    public void SetDuplicateChengInfo( ISFSObject _result )
    {
        if (_result.ContainsKey("scoreReward"))
        {
            ISFSObject scoreRewardObj = _result.GetSFSObject("scoreReward");
            score_reward.status = scoreRewardObj.GetInt("status");
            score_reward.asset = scoreRewardObj.GetLong("asset");
            score_reward.jianghun = scoreRewardObj.GetInt("jianghun");
            score_reward.gold = scoreRewardObj.GetLong("gold");
            score_reward.reputation = scoreRewardObj.GetInt("reputation");
        }
        // Short-lived holder; it only carries curfight and ration to the calls below.
        CStrongHoldPage csh = new CStrongHoldPage();
        csh.curfight = _result.GetInt( "curfight" );
        Debug.Log(_result.GetInt("activityType"));
        activeid=_result.GetInt("activityType");
        csh.curration = _result.GetInt( "ration" );
        int[] scores = _result.GetIntArray( "scores" );
        string master=_result.GetUtfString( "master" );
        curRation = csh.curration;
        SetInnerCity( csh.curfight, scores,master );
        SetZhengJiJunLiang(csh.curration);
        // When curfight exceeds 7, this also sends a Dungeons.getDungeonsPage request.
        if (csh.curfight > 7)
        {
            _System.netWorld.SendQuestionScenceInfo("Dungeons.getDungeonsPage",false,true);
        }
    }

    /// <summary>
    /// Passes the static ClickChengID, so that value must already hold the chosen city when the
    /// reply is handled.
    /// </summary>
    public void SetInnerCity( int curfight, int[] scores,string master )
    {
        Transform city = GetDuplicateChild(strInnerCity);
        if (city == null) {
            Debug.LogError("Duplicate/SetInnerCity()/city is null");
            return;
        }
        InnerCity ic = city.GetComponent<InnerCity>();
        ic.SetCityInfo(ClickChengID, curfight, scores, master);
    }
    /// <summary>
    /// Static, so it survives across screen instances. SetInnerCity reads it when filling the inner
    /// city.
    /// </summary>
    public static int ClickChengID = 0;
    public string duplicateBG;
    /// <summary>
    /// Handles the city master reply. A flag of 1 only opens confirm box 1 and leaves m_masterInfo
    /// untouched. Otherwise m_masterInfo is replaced and the master panel is opened.
    /// </summary>
    public void SetInnerCityMasterInfo(ISFSObject result)
    {
        Transform city = GetDuplicateChild(strInnerCity);
        if (city == null)
        {
            Debug.LogError("Duplicate/SetInnerCityMasterInfo()/city is null");
            return;
        }
        InnerCity ic = city.GetComponent<InnerCity>();
        if (result.ContainsKey("flag")&&result.GetInt("flag") == 1)
        {
            ic.ShowConfirmBox(1);
            return;
        }
        m_masterInfo = new MasterInfo();
        m_masterInfo.roleName = result.GetUtfString("name");
        m_masterInfo.time = result.GetInt("lastTime");
        m_masterInfo.wins = result.GetInt("winTimes");
        m_masterInfo.self=result.GetBool("self");
        m_masterInfo.coinPerHour = result.GetInt("coin");
        m_masterInfo.sex = result.GetInt("sex");
        m_masterInfo.type = result.GetInt("type");
		m_masterInfo.wing = result.GetInt("wing");
		m_masterInfo.showHalo = result.GetBool("showLightWing");
        m_masterInfo.RideName=result.GetUtfString("ride");
        ISFSArray herosdata = result.GetSFSArray("heroList");
        m_masterInfo.heros.Clear();
        foreach (ISFSObject ob in herosdata)
        {
            VisitManager.HeroInfo hero = new VisitManager.HeroInfo();
            hero.id = ob.GetInt("heroId");
			// An entry with heroId 0 takes roleName instead of its own name field.
			if(hero.id == 0){
				hero.name = m_masterInfo.roleName;
			}else{
            	hero.name = ob.GetUtfString("name");
			}
            hero.head = ob.GetUtfString("head");
            hero.quality = ob.GetInt("quality");
            hero.level = ob.GetInt("level");
            ISFSObject gears = ob.GetSFSObject("equipments");
            // Equipment slot "1" supplies the weapon and awaken level, and slot "2" the armor. An
            // absent slot leaves those fields at their defaults.
            if (gears.ContainsKey("1"))
            {
                ISFSObject weapon = gears.GetSFSObject("1");
                hero.weapon = weapon.GetUtfString("toolIndexName");
                hero.AwakeLevel = weapon.GetInt("awakenLevel");
            }
            if (gears.ContainsKey("2"))
            {
                ISFSObject armor = gears.GetSFSObject("2");
                hero.armor = armor.GetUtfString("toolIndexName");
            }

            m_masterInfo .heros.Add(hero);
        }
        // Called only after heros is complete, since the panel is opened from the filled
        // m_masterInfo.
        ic.OpenMasterInfo();
    }
    /// <summary>
    /// Copies the levy list into four fixed slots. The loop expects at most four entries. Unused
    /// slots keep id, ration and waittime at 0.
    /// </summary>
    public void SetCLevyRequest( ISFSObject _result )
	{
		CLevyRequest[] lr = new CLevyRequest[4];
		ISFSArray array = _result.GetSFSArray( "levylist" );
        int i = 0;
        foreach (ISFSObject o in array)
        {
            lr[i].id = o.GetInt("id");
            lr[i].ration = o.GetInt("ration");
            lr[i].waittime = o.GetInt("waittime");
            i++;
        }
		SetZhengJiUI( lr );
		
	}
	
	//（9）获取补充请求
	public void SetCputLevyRequest( ISFSObject _result )
	{
		// Top-up reply: the ration still needed and the remaining time go straight to the DuInfo
		// child through SetZhengJi.
		CputLevyRequest p = new CputLevyRequest();
		p.ration = _result.GetInt( "ration" );
		p.remaintime = _result.GetInt( "remaintime" );
		
		SetZhengJi( p );
		
	}

    /// <summary>
    /// Updates the ration display first, then the map background.
    /// </summary>
    private void SetDuplicateMsg( CDuplicateInfo cd )
    {
        SetDupJunLiangInfo( cd );
        SetDupBgInfo(cd.status, cd.dungeons, cd.curfight,cd.masterMap);
    }
    public string info;
    /// <summary>
    /// Looks up the child named by duplicateBG and passes a fixed 0.3f along with the page arrays
    /// and master map.
    /// </summary>
    private void SetDupBgInfo( int[] _status , int[] _dungenons, int _curfigth, Dictionary<int, string> masterMap)
    {
        Transform dup = GetDuplicateChild(duplicateBG);
        if (dup == null)
        {
            Debug.LogError("Duplicate/SetDupBgInfo()/_dup is null");
            return;
        }
        duplicateBGInfo b = dup.GetComponent<duplicateBGInfo>();
        b.SetInfoComIn(0.3f, _status, _dungenons, _curfigth,masterMap);
        
    }
    /// <summary>
    /// DuInfo.SetJunLiang is called here with three argument types: the full snapshot here, a
    /// top-up request in SetZhengJi, and a bare ration value in SetZhengJiJunLiang.
    /// </summary>
    private void SetDupJunLiangInfo( CDuplicateInfo cd)
    {
        Transform _info = GetDuplicateChild(info);
        if (_info == null)
        {
            Debug.LogError("Duplicate/SetDupJunLiangInfo()/_info is null");
            return;
        }
        DuInfo b = _info.GetComponent<DuInfo>();
        b.SetJunLiang( cd );
    }
    private void SetZhengJi( CputLevyRequest p )
    {
        Transform _info = GetDuplicateChild(info);
        if (_info == null)
        {
            Debug.LogError("Duplicate/SetZhengJi/_info is null");
            return;
        }
        DuInfo b = _info.GetComponent<DuInfo>();
        b.SetJunLiang( p );
    }

    /// <summary>
    /// Used by the city page and purchase replies, which carry only a ration number.
    /// </summary>
    private void SetZhengJiJunLiang(int curRantion)
    {
        Transform _info = GetDuplicateChild(info);
        if (_info == null)
        {
            Debug.LogError("Duplicate/SetZhengJi/_info is null");
            return;
        }
        DuInfo b = _info.GetComponent<DuInfo>();
        b.SetJunLiang(curRantion);
    }

    public string ZhengjiUI;
    /// <summary>
    /// Forwards the levy slots to the ZhenJI component under the child named ZhengjiUI.
    /// </summary>
    public void SetZhengJiUI( CLevyRequest[] _lrInfo )
    {
        Transform zhengji = GetDuplicateChild(ZhengjiUI);
        if(zhengji == null)
        {
            Debug.LogError("Duplicate/SetZhengJiUI/zhengji is null");
            return;
        }
        ZhenJI z = zhengji.GetComponent<ZhenJI>();
        z.SetZhengJiInfo( _lrInfo );
    }
    public string strInnerCity;
    /// <summary>
    /// Returns null before Awake has stored onself, or when no child matches the name. Every caller
    /// checks for null and logs before returning.
    /// </summary>
    public Transform GetDuplicateChild(string _childName )
    {
        if(onself == null)
        {
            return null;
        }
        return onself.FindChild ( _childName );
    }
    private Transform onself;
    /// <summary>
    /// Before the first frame, caches the transform, resets the selected hero index to -1 and hides
    /// entries locked by the guides.
    /// </summary>
    void Awake()
    {
        onself = this.transform;
        DupHeroManager.g_selected = -1;
        if (StrongGuidanceManager.isStrongGuide)
        {
            SetActive(transform.FindChild("Info/Challenge").gameObject, false);
            SetActive(transform.FindChild("Info/HeroDungeons").gameObject, false);
        }
        // Hero dungeons stay hidden while the weak guide is below eWeak_7.
        if (WeakGuide.isWeakGuide && WeakGuide.weakType < eWeakGuideType.eWeak_7)
        {
            SetActive(transform.FindChild("Info/HeroDungeons").gameObject,false);
        }
        SetConBattleActive();
    }
    /// <summary>
    /// Starts the guide poller, then sets up the challenge entries from the static flags. The elite
    /// and monster buttons are only examined when hero challenges are unlocked.
    /// </summary>
    void Start()
    {
        StartCoroutine(SetWeakGuide());
        if(!Herochallenge_state)
        {
            SetActive(transform.FindChild("Info/Challenge").gameObject, false);
        }
        else
        {
            // Unlike the elite and monster keys, this key is not written here. The handler name
            // passed below matches OpenHeroChallenge, which shows the panel and stores the key, so
            // this banner returns on every Start until then.
            if (PlayerPrefs.HasKey(SdkInit.g_userName + "_heroChangeOpened"))
            {
                SetActive(transform.FindChild("Info/Challenge").gameObject, true);
            }
            else
            {
                
                SetActive(transform.FindChild("Info/Challenge").gameObject, false);

                Transform tran = UIManager.CreateAssestUnique("Guide/NewBuildingTitle", string.Empty, transform, GameLayer.UI);
                tran.GetComponent<NewBuildingTitle>().SetInfo(MutliLanguage.GetText("duplicate_text_open_hero_quest"), "YXSL", -1);
                tran.GetComponent<NewBuildingTitle>().SetRecvHandler("OpenHeroChallenge");
            }
            if (!Elitechallenge_state)
            {
                // A locked mode keeps its button; only the background turns gray.
                EliteChallengeBtn.FindChild("Background").GetComponent<UISlicedSprite>().color = Color.gray;
            }
            else
            {
                if (!PlayerPrefs.HasKey(SdkInit.g_userName + "_eliteChangeOpened"))
                {
                    Transform tran = UIManager.CreateAssestUnique("Guide/NewBuildingTitle", string.Empty, transform, GameLayer.UI);
                    tran.GetComponent<NewBuildingTitle>().SetInfo(MutliLanguage.GetText("openView_jingying"), "JYSL", -20f);
                    tran.GetComponent<NewBuildingTitle>().SetRecvHandler("eliteChangeOpened");
                    PlayerPrefs.SetInt(SdkInit.g_userName + "_eliteChangeOpened", 1);
                }
            }
            if (!Monsterchallenge_state)
            {
                MonsterChallengeBtn.FindChild("Background").GetComponent<UISlicedSprite>().color = Color.gray;
            }
            else
            {
                if (!PlayerPrefs.HasKey(SdkInit.g_userName + "_monsterChangeOpened"))
                {
                    Transform tran = UIManager.CreateAssestUnique("Guide/NewBuildingTitle", string.Empty, transform, GameLayer.UI);
                    tran.GetComponent<NewBuildingTitle>().SetInfo(MutliLanguage.GetText("openView_mengshou"), "YSSL", -10f);
                    tran.GetComponent<NewBuildingTitle>().SetRecvHandler("monsterChangeOpened");
                    PlayerPrefs.SetInt(SdkInit.g_userName + "_monsterChangeOpened", 1);
                }
            }
        }

    }
    /// <summary>
    /// Both the collider and the sprite are toggled, so a hidden entry is neither visible nor
    /// clickable.
    /// </summary>
    public void ShowHeroDungeonsEntry(bool show)
    {
        m_heroDungeonsCollider.enabled = show;
        m_heroDungeonsSprite.enabled = show;
    }

    /// <summary>
    /// Same pairing as ShowHeroDungeonsEntry: both collider and sprite are toggled.
    /// </summary>
    public void ShowHeroQuestEntry(bool show)
    {
        m_heroQuestCollider.enabled = show;
        m_heroQuestSprite.enabled = show;
    }

    /// <summary>
    /// Only clears conbattle_show; nothing here sets it back to true.
    /// </summary>
    public void SetConBattleActive()
    {
        if (StrongGuidanceManager.isStrongGuide || (WeakGuide.weakType < eWeakGuideType.eWeak_14 && WeakGuide.isWeakGuide))
        {
            conbattle_show = false;
        }
    }

    /// <summary>
    /// Remembers which guide step was last shown, so the arrow is set once per step rather than on
    /// every poll. -1 means nothing is shown; each step writes its own value from 0 to 12.
    /// </summary>
    int setps = -1;
    /// <summary>
    /// Runs only for new players with the weak guide active. Each pass waits 0.1 seconds, acts on
    /// the current weakType, then starts a fresh copy of itself. An unhandled weakType hides the
    /// arrow and ends the chain.
    /// </summary>
    public IEnumerator SetWeakGuide()
    {
        if (!GameDate.isNewPlay)
        {
            yield break;
        }

        yield return new WaitForSeconds(.1f);
        if (!WeakGuide.isWeakGuide)
        {
            yield break;
        }
        Transform weak_ = UISystemManager.uiManager.transform.FindChild("WeakGuide");
        WeakGuide w = weak_.GetComponent<WeakGuide>();
        // Whether InnerCity/Attack is found decides between pointing at a city in the map list and
        // pointing at the attack button.
        Transform arrack_=transform.FindChild("InnerCity/Attack");
        switch (WeakGuide.weakType)
        {
            case eWeakGuideType.eWeak_0:
                if (arrack_==null)
                {
                    Transform cheng1_ = transform.FindChild("duplicateBG/Panel/List/1");
                    if (cheng1_ != null)
                    {
                        // While setps matches, the arrow is left alone. Once the arrow is no
                        // longer active, setps returns to -1, so the next pass shows it again.
                        if (setps != 0)
                        {
                            w.SetArrow(cheng1_.position, w.strDes[2], eArrowType.left);
                            setps = 0;
                            // Showing this arrow also disables the map background's collider.
                            UISystemManager.uiManager.duplicate.transform.FindChild("duplicateBG/Panel/BG").GetComponent<BoxCollider>().enabled = false;
                        }
                        else
                        {
                            if (!w.arrow.active)
                            {
                                setps = -1;
                            }
                        }
                    }
                    else
                    {
                        w.SetArrowEnable(false);
                        setps = -1;
                    }
                }
                else
                {
                    // If the open city is not 1, this step hides the arrow and resets setps.
                    if (InnerCity.ChengID != 1)
                    {
                        w.SetArrowEnable(false);
                        setps = -1;
                        break;
                    }
                    // When ChooseID is exactly 7, the plain strDes[3] text is used; any other
                    // value builds a counted message below.
                    if (InnerCity.ChooseID == 7)
                    {
                        if (setps != 1)
                        {
                            w.SetArrow(arrack_.position, w.strDes[3], eArrowType.right);
                            setps = 1;
                        }
                        else
                        {
                            if (!w.arrow.active)
                            {
                                setps = -1;
                            }
                        }
                    }
                    else
                    {
                        if(setps!=1)
                        {
                            // Example: ChooseID 4 gives num 3, which is placed between strDes[28]
                            // and strDes[29].
                            int num =7 - InnerCity.ChooseID;
                            w.SetArrow(arrack_.position, w.strDes[28]+num+ w.strDes[29], eArrowType.right);
                            setps = 1;
                        }
                        else
                        {
                            if (!w.arrow.active)
                            {
                                setps = -1;
                            }
                        }
                    }
                }
                break;
            case eWeakGuideType.eWeak_1:
                // Instantiates a one-off prefab under the WeakGuide object. Setting setps to 8
                // stops a second copy on later passes.
                if (setps != 8)
                {
                    UnityEngine.GameObject WeakG_fbClear = Resources.Load("Guide/WeakGuide/WeakG_fbClear") as UnityEngine.GameObject;
                    UnityEngine.GameObject oFMG = null;
                    oFMG = GameObject.Instantiate(WeakG_fbClear) as UnityEngine.GameObject;
                    Transform tran = oFMG.transform;
                    tran.parent = weak_;
                    tran.name = WeakG_fbClear.name;
                    tran.localScale = WeakG_fbClear.transform.localScale;
                    tran.localPosition = WeakG_fbClear.transform.localPosition;
                    tran.FindChild("tex").GetComponent<UILabel>().text = w.strDes[32];
                    setps = 8;
                }
                break;
            case eWeakGuideType.eWeak_5:
                // Same pattern as eWeak_0, but for list entry 2, ChengID 2, setps values 2 and 3,
                // and strDes 13, 14 and 30.
                if (arrack_ == null)
                {
                    Transform cheng2_ = transform.FindChild("duplicateBG/Panel/List/2");
                    if (cheng2_ != null)
                    {
                        if (setps != 2)
                        {
                            w.SetArrow(cheng2_.position, w.strDes[13], eArrowType.left);
                            setps = 2;
                            UISystemManager.uiManager.duplicate.transform.FindChild("duplicateBG/Panel/BG").GetComponent<BoxCollider>().enabled = false;
                        }
                        else
                        {
                            if (!w.arrow.active)
                            {
                                setps = -1;
                            }
                        }
                    }
                    else
                    {
                        w.SetArrowEnable(false);
                        setps = -1;
                    }
                }
                else
                {
                    if (InnerCity.ChengID !=2)
                    {
                        w.SetArrowEnable(false);
                        setps = -1;
                        break;
                    }
                    if (InnerCity.ChooseID == 7)
                    {
                        if (setps != 3)
                        {
                            w.SetArrow(arrack_.position, w.strDes[14], eArrowType.right);
                            setps = 3;
                        }
                        else
                        {
                            if (!w.arrow.active)
                            {
                                setps = -1;
                            }
                        }
                    }
                    else
                    {
                        if(setps!=3)
                        {
                            int num = 7 - InnerCity.ChooseID;
                            w.SetArrow(arrack_.position, w.strDes[28]+num+ w.strDes[30], eArrowType.right);
                            setps = 3;
                        }
                        else
                        {
                            if (!w.arrow.active)
                            {
                                setps = -1;
                            }
                        }
                    }
                }
                break;
            // Points at Info/HeroDungeons on the map. Once Attack exists, it instead instantiates
            // the clear prefab once (setps 9) with strDes[33].
            case eWeakGuideType.eWeak_6:
                if (arrack_ == null)
                {
                    Transform HeroDungeons_ = transform.FindChild("Info/HeroDungeons");
                    if (HeroDungeons_ != null)
                    {
                        if (setps != 4)
                        {
                            w.SetArrow(HeroDungeons_.position, w.strDes[15], eArrowType.left);
                            setps = 4;
                        }
                        else
                        {
                            if (!w.arrow.active)
                            {
                                setps = -1;
                            }
                        }
                    }
                    else
                    {
                        setps = -1;
                        w.SetArrowEnable(false);
                    }
                }
                else
                {
                    if (setps != 9)
                    {
                        UnityEngine.GameObject WeakG_fbClear = Resources.Load("Guide/WeakGuide/WeakG_fbClear") as UnityEngine.GameObject;
                        UnityEngine.GameObject oFMG = null;
                        oFMG = GameObject.Instantiate(WeakG_fbClear) as UnityEngine.GameObject;
                        Transform tran = oFMG.transform;
                        tran.parent = weak_;
                        tran.name = WeakG_fbClear.name;
                        tran.localScale = WeakG_fbClear.transform.localScale;
                        tran.localPosition = WeakG_fbClear.transform.localPosition;
                        tran.FindChild("tex").GetComponent<UILabel>().text = w.strDes[33];
                        setps = 9;
                    }

                }
                break;
            // Same pattern for list entry 3 and ChengID 3, with setps values 5 and 6.
            case eWeakGuideType.eWeak_12:
                if (arrack_ == null)
                {
                    Transform cheng3_ = transform.FindChild("duplicateBG/Panel/List/3");
                    if (cheng3_ != null)
                    {
                        if (setps != 5)
                        {
                            w.SetArrow(cheng3_.position, w.strDes[21], eArrowType.left);
                            setps = 5;
                            UISystemManager.uiManager.duplicate.transform.FindChild("duplicateBG/Panel/BG").GetComponent<BoxCollider>().enabled = false;
                        }
                        else
                        {
                            if (!w.arrow.active)
                            {
                                setps = -1;
                            }
                        }
                    }
                    else
                    {
                        w.SetArrowEnable(false);
                        setps = -1;
                    }
                }
                else
                {
                    if (InnerCity.ChengID !=3)
                    {
                        w.SetArrowEnable(false);
                        setps = -1;
                        break;
                    }
                    if (InnerCity.ChooseID == 7)
                    {
                        if (setps != 6)
                        {
                            w.SetArrow(arrack_.position, w.strDes[22], eArrowType.right);
                            setps = 6;
                        }
                        else
                        {
                            if (!w.arrow.active)
                            {
                                setps = -1;
                            }
                        }
                    }
                    else
                    {
                        if(setps!=6)
                        {
                            int num = 7 - InnerCity.ChooseID;
                            w.SetArrow(arrack_.position, w.strDes[28]+num+ w.strDes[31], eArrowType.right);
                            setps = 6;
                        }
                        else
                        {
                            if (!w.arrow.active)
                            {
                                setps = -1;
                            }
                        }
                    }
                }
                break;
            // Same pattern for list entry 4 and ChengID 4, with setps values 11 and 12 and strDes
            // 34 to 36.
            case eWeakGuideType.eWeak_16:
                if (arrack_ == null)
                {
                    Transform cheng3_ = transform.FindChild("duplicateBG/Panel/List/4");
                    if (cheng3_ != null)
                    {
                        if (setps != 11)
                        {
                            w.SetArrow(cheng3_.position, w.strDes[34], eArrowType.left);
                            setps = 11;
                            UISystemManager.uiManager.duplicate.transform.FindChild("duplicateBG/Panel/BG").GetComponent<BoxCollider>().enabled = false;
                        }
                        else
                        {
                            if (!w.arrow.active)
                            {
                                setps = -1;
                            }
                        }
                    }
                    else
                    {
                        w.SetArrowEnable(false);
                        setps = -1;
                    }
                }
                else
                {
                    if (InnerCity.ChengID != 4)
                    {
                        w.SetArrowEnable(false);
                        setps = -1;
                        break;
                    }
                    if (InnerCity.ChooseID == 7)
                    {
                        if (setps != 12)
                        {
                            w.SetArrow(arrack_.position, w.strDes[36], eArrowType.right);
                            setps = 12;
                        }
                        else
                        {
                            if (!w.arrow.active)
                            {
                                setps = -1;
                            }
                        }
                    }
                    else
                    {
                        if(setps!=12)
                        {
                            int num = 7 - InnerCity.ChooseID;
                            w.SetArrow(arrack_.position, w.strDes[28] + num + w.strDes[35], eArrowType.right);
                            setps = 12;
                        }
                        else
                        {
                            if (!w.arrow.active)
                            {
                                setps = -1;
                            }
                        }
                    }
                }
                break;
            case eWeakGuideType.eWeak_13:
                if (arrack_ == null)
                {
                    w.SetArrowEnable(false);
                }
                else
                {
                    if (setps != 10)
                    {
                        // Keyed by role name rather than the SDK user name used elsewhere. Once
                        // the key is stored, this prefab is not created again for that role.
                        string username = _System.gamedate.GetMainDate().userRoleName;
                        if (PlayerPrefs.HasKey(username + "saodangGuidee"))
                        {
                            // This break leaves setps unchanged, so the key check runs again on
                            // each pass.
                            break;
                        }
                        UnityEngine.GameObject WeakG_fbClear = Resources.Load("Guide/WeakGuide/saodangGuidee") as UnityEngine.GameObject;
                        UnityEngine.GameObject oFMG = null;
                        oFMG = GameObject.Instantiate(WeakG_fbClear) as UnityEngine.GameObject;
                        Transform tran = oFMG.transform;
                        tran.parent = weak_;
                        tran.name = WeakG_fbClear.name;
                        tran.localScale = WeakG_fbClear.transform.localScale;
                        tran.localPosition = WeakG_fbClear.transform.localPosition;
                        setps = 10;
                        PlayerPrefs.SetString(username + "saodangGuidee", username + "saodangGuidee");
                        
                    }
                }
                break;
            // Any other step hides the arrow and stops polling without a restart.
            default:
                w.SetArrowEnable(false);
                yield break;
        }
        // Starts a new coroutine and lets the current one finish, so one chain stays alive as long
        // as a handled step continues.
        StartCoroutine(SetWeakGuide());
    }

    /// <summary>
    /// Compares the object's own active flag and calls SetActiveRecursively only when it differs,
    /// so children are not reset when the state already matches.
    /// </summary>
    private void SetActive(GameObject _o, bool _isShow)
    {
        if (_o.active == _isShow) 
        {
            return;
        } 
        _o.SetActiveRecursively(_isShow);
    }

    /// <summary>
    /// Matches the handler name passed to the banner in Start. It stores the per-user key so later
    /// visits show the panel directly.
    /// </summary>
    public void OpenHeroChallenge()
    {
        SetActive(transform.FindChild("Info/Challenge").gameObject, true);
        PlayerPrefs.SetInt(SdkInit.g_userName + "_heroChangeOpened",1);
    }

    /// <summary>
    /// Purchase reply: the new ration replaces curRation, refreshes the display and shows a success
    /// message.
    /// </summary>
    public void SetBuyRation(ISFSObject result)
    {
        curRation = result.GetInt("ration");
        SetZhengJiJunLiang(curRation);
        UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("duplicate_text_buy_junliang_success"), 1);
       
    }
    public MasterInfo m_masterInfo;
    /// <summary>
    /// Master panel data built by SetInnerCityMasterInfo. heros is initialised at construction, so
    /// heroes can be added right away.
    /// </summary>
    public class MasterInfo
    {
        public string roleName;
        public int time;
        public int wins;
        public int coinPerHour;
        public int sex;
        public int type;
        public bool self;
        public List<VisitManager.HeroInfo> heros = new List<VisitManager.HeroInfo>();
		
		public int wing; //翅膀
		public bool showHalo; //光环switch
        public string RideName;
		
    }

    #region 普通链接服务器
    /// <summary>
    /// Carries curfight and ration from the city page reply to the display calls.
    /// </summary>
    public class CStrongHoldPage
    {
        public int curfight;//玩家当前从哪里可以开打
        public int curration;//繁荣度
    }
    #endregion
    public int activeid=0;
    /// <summary>
    /// Toggles the challenge panel based on its x scale. At 0 and not closing, the TweenScale is
    /// reset and replayed. At exactly 1, the scale snaps to zero. Any value in between, such as
    /// during the tween, does nothing, and close=true at scale 0 also does nothing.
    /// </summary>
    public void SetChallageP(bool close=false)
    {
        float x = ChallagePanel.localScale.x;
        if (x == 0f && !close)
        {
            TweenScale ts= ChallagePanel.GetComponent<TweenScale>();
            ts.Reset();
            ts.enabled=true;
        }
        else if (x == 1f)
        {
            ChallagePanel.localScale = Vector3.zero;
        }
    }
}
