/*
 * Turns server replies into game state and UI updates, sets up battle replays, and controls when
 * requests go out. SetBattle runs over several frames. It shows the attack loading UI, tears down
 * the main scene, builds attacker and defender info from the header, hands off the reward, and
 * waits for BattlerManager's prepare data. Then it flattens the round-by-round procedure into the
 * playback list and the round map. Outgoing requests share the msgSock flag so that only one is in
 * flight: while it is set, new requests are queued in Msglist, and ReMoveDicMsg sends the next one
 * once a key is removed. Most of the other handlers pass the reply straight to a UI manager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sfs2X;
using LitJson;
using Sfs2X.Entities;
using Sfs2X.Requests;
using Sfs2X.Core;
using Sfs2X.Util;
using Sfs2X.Logging;
using Sfs2X.Entities.Data;


/// <summary>
/// 與服務器的連接和登陸認證
/// </summary>
public partial class NetWorld : MonoBehaviour
{
	/// <summary>
	/// 戰鬥完成，刪除LoadingUI
	/// </summary>
	public void DeleteLoadAtk()
	{
        Debug.LogWarning("in");
		// Re-enables the Attack collider under duplicate/InnerCity only when the Loading_atk
		// object is found. If the loading UI is already gone, the collider is left untouched.
		Transform loadAtk = UISystemManager.uiManager.transform.FindChild("Loading_atk");
        if (loadAtk != null)
        {
            loadAtk.GetComponent<Loading_atk>().DeleteItself();

            // Each step of the path duplicate, InnerCity, Attack is null-checked, so a missing
            // part just skips the re-enable.
            if (UISystemManager.uiManager.duplicate!=null)
            {
                Transform airTrans = UISystemManager.uiManager.duplicate.transform.FindChild("InnerCity");
                if(airTrans!=null)
                {
                    Transform atkTran = airTrans.FindChild("Attack");
                    if(atkTran!=null)
                    {
                        atkTran.GetComponent<BoxCollider>().enabled = true;
                    }
                }

            }
        }
	}

    /// <summary>
    /// Returns the field itself, so a caller holding it sees SetStartBattle refill it and
    /// ClearBattleInfo empty it.
    /// </summary>
    public List<SFSObject> GetBattlePlayback()
    {
        return battle;
    }

    /// <summary>
    /// Keys are indices into the playback list and values are the round each action belongs to (see
    /// SetStartBattle).
    /// </summary>
    public Dictionary<int, int> GetBattleRound()
    {
        return BattleRound;
    }

    public void ClearBattleInfo()
    {
        BattleRound.Clear();
        battle.Clear();
        
        // After this call, GetAttackInfo and GetDefendInfo return null until SetBattlerInfo runs
        // again.
        attackInfo = null;
        defendInfo = null;
    }

    public MyActionInfo.CBattlerRoleInfo GetAttackInfo()
    {
        return attackInfo;
    }

    public MyActionInfo.CBattlerRoleInfo GetDefendInfo()
    {
        return defendInfo;
    }


    #region 接收并播放战报
    public void PlayBattleMovie(ISFSObject result)
    {
        // Returns at once. The replay is prepared over later frames by the coroutine on this
        // MonoBehaviour.
        StartCoroutine(SetBattle(result));
    }

	public void ClearMainScene()
	{
        // The scene object is destroyed only when it exists, but the camera, scene, manager and
        // guide-list references are reset in every case.
        if (_System.scence != null)
        {
			Destroy(_System.scence.gameObject);
		}
        _System.Instance.ScenceCamera = null;
        _System.scence = null;
        ScenceManager.Instation = null;
        ScenceManager.Building = null;

        BeginnersguideManager.loadList.Clear();
	}


    IEnumerator SetBattle(ISFSObject _result)
    {
		// The attack loading UI is created and the battle camera switched off before anything is
		// torn down.
		UIManager ui = UISystemManager.uiManager;
		ui.GetLoadUI(ui.transform, "Loading_atk", false);
        _System.Instance.SetBattleCamera(false);
        // Yields one fixed step between showing the loading UI and clearing the main scene.
        yield return new WaitForFixedUpdate();
		ClearMainScene();
		// Earlier battle info and prepare data are reset before the new header is parsed, so the
		// readiness poll below only sees data for this battle.
		_System.battle.actionInfo.ClearAllBattleInfo();
        BattlerManager.ResetPrepareData();
        // The reply is expected to hold "battlemsg" with "header", "result", "reward" and
        // "procedure", plus "effectTips" at the top level.
        ISFSObject battleblob = _result.GetSFSObject("battlemsg");
        ISFSObject attackers = battleblob.GetSFSObject("header");

        // Waits for SetBattlerInfo, including the InitBattlerInfo coroutine it starts, before the
        // result and reward are read.
        yield return StartCoroutine(SetBattlerInfo(attackers,_result.GetUtfString("effectTips")));

        Debug.Log("in");



        // The "result" int goes unchanged to the reward handler as its second argument.
        int win = battleblob.GetInt("result");
        ISFSObject rewardsresult = battleblob.GetSFSObject("reward");
        SetBattleReward(rewardsresult, win);


        // Polls once per fixed step. If the prepare data never becomes ready, the coroutine never
        // gets past this loop and the loading UI stays up.
        while(!BattlerManager.CheckPrepareDataReady())
        {
            yield return new WaitForFixedUpdate();
        }

        _System.Instance.SetBattleCamera(true);
        // A zero-second wait still suspends the coroutine until a later frame, so the battle
        // camera is switched on in two different frames.
        yield return new WaitForSeconds(0f);
        _System.Instance.SetBattleCamera(true);
        // The loading UI is removed only after the camera is on, then a 0.1-second pause comes
        // before the actions are handed over.
        DeleteLoading();
        yield return new WaitForSeconds(0.1f);


        // "procedure" is an array of rounds, and each round is an array of action objects.
        ISFSArray body = battleblob.GetSFSArray("procedure");
        _System.battle.ResetTimeScale();
        SetStartBattle(body);
    }

    /// <summary>
    /// Does the same lookup as DeleteLoadAtk but does not touch the Attack collider. It does
    /// nothing when Loading_atk is absent.
    /// </summary>
    void DeleteLoading()
    {
        Transform tr = UISystemManager.uiManager.transform.FindChild("Loading_atk");
        if (tr == null)
        {
            return;
        }
        Debug.LogWarning("in");
        tr.GetComponent<Loading_atk>().DeleteItself();
    }

    /// <summary>
    /// Returns true in every case, so the result carries no outcome.
    /// </summary>
    private bool Destory_t(Transform t)
    {

        Destroy(t.gameObject);
        return true;
    }
    /// <summary>
    /// 设置战斗双方信息
    /// </summary>
    /// <param name="_result"></param>
    IEnumerator SetBattlerInfo(ISFSObject _result, string effectTips)
    {
        // "type" is read from the header, not from either side, and is stored only on the
        // defender's info.
        ISFSObject attack = _result.GetSFSObject("attacker");
        ISFSObject defender = _result.GetSFSObject("defender");
        int type = _result.GetInt("type");


        // Both fields are set before InitBattlerInfo starts, so GetAttackInfo and GetDefendInfo
        // already return the new sides while it runs.
        attackInfo = GetBattlerInfo(attack);
        defendInfo = GetBattlerInfo(defender);
        defendInfo.type = type;


        yield return StartCoroutine(_System.battle.actionInfo.InitBattlerInfo(attackInfo, defendInfo,effectTips));
    }
	/// <summary>
	/// 获取战斗双方具体信息（名字，等级，阵营，携带武将）
	/// </summary>
	/// <returns>The battler info.</returns>
	/// <param name="_info">_info.</param>
	private MyActionInfo.CBattlerRoleInfo GetBattlerInfo(ISFSObject _info)
	{
		// Reads one side: the "info" sub-object for the role, "units" for the heroes, and buff
		// arrays from the outer object.
		MyActionInfo.CBattlerRoleInfo roleinfo = new MyActionInfo.CBattlerRoleInfo();


        ISFSObject header = _info.GetSFSObject("info");

        roleinfo.roleInfo.sex = header.GetInt("sex");
		roleinfo.roleInfo.type = header.GetInt("type");
        roleinfo.roleInfo.hearder = header.GetUtfString("header");
        roleinfo.roleInfo.level = header.GetInt("level");
        roleinfo.roleInfo.name = header.GetUtfString("name");
		roleinfo.roleInfo.skill = header.GetInt("skill");
        roleinfo.roleInfo.speed= header.GetInt("firstAttack");
		roleinfo.roleInfo.weaponIndex = header.GetUtfString("weapon");
		roleinfo.roleInfo.armor = header.GetUtfString("armor");

		// The same header "type" fills both roleInfo.type and roleinfo.type. For the defender,
		// SetBattlerInfo then overwrites roleinfo.type with the header-level type.
		roleinfo.type = header.GetInt("type"); //type是敌我

        ISFSArray tolist = _info.GetSFSArray("units");//通过“units”拿到该方携带将领信息


        // This array is replaced by the result of the next line, whose length also equals the
        // units count.
        roleinfo.heros = new MyActionInfo.CAppearancesRoleInfo[tolist.Count];

        roleinfo.heros = GetBattlerHeroInfo(tolist);


        // Unlike the other fields, buffIds and buffMsgs come from the side object, not from its
        // "info" header.
        roleinfo.roleInfo.buffIds = _info.GetIntArray("buffIds");
        roleinfo.roleInfo.buffMsgs = _info.GetUtfStringArray("buffMsgs");
        roleinfo.roleInfo.wingType = header.GetInt("wing");
        roleinfo.roleInfo.showHalo = header.GetBool("showLightWing");
        Debug.LogWarning("wing="+roleinfo.roleInfo.wingType+"showHalo="+roleinfo.roleInfo.showHalo);

        // "ride" is the only key checked first. When it is missing, RideName keeps its default.
        if(header.ContainsKey("ride"))
        {
            roleinfo.roleInfo.RideName = header.GetUtfString("ride");
        }
        // These keys are read with no presence check.
        roleinfo.roleInfo.godSkills = header.GetIntArray("godSkills");
        roleinfo.roleInfo.godHeroId = header.GetInt("godId");
        roleinfo.roleInfo.country = header.GetInt("countryId");
        return roleinfo;
	}

    private MyActionInfo.CAppearancesRoleInfo[] GetBattlerHeroInfo(ISFSArray _a)
    {

        // The output array has the same length and order as "units": entry i comes from unit i,
        // and its slot is carried in "pos".
        MyActionInfo.CAppearancesRoleInfo[] h = new MyActionInfo.CAppearancesRoleInfo[_a.Count];



        for (int i = 0; i < _a.Count; i++)
        {



            ISFSObject _result = _a.GetSFSObject(i);
        
    		h [i].fight = _result.GetDouble ("fight");
            h[i].htes = _result.GetLong("hits");//mp

            h[i].maxhies =_result.GetLong("maxHitPoint");
            

            h[i].id = _result.GetInt ("id");
            h[i].level = _result.GetInt("level");
            h[i].pos = _result.GetInt("pos");
            h[i].quality = _result.GetInt("quality");
            h[i].weaponIndex = _result.GetUtfString("weapon");
            h[i].AwakeLevel = _result.GetInt("awake");

  

        }
        return h;
    }

    /// <summary>
    /// Flattens rounds into one list. For example, procedure [[a,b],[c]] gives battle [a,b,c] and
    /// BattleRound {0:0, 1:0, 2:1}.
    /// </summary>
    private void SetStartBattle(ISFSArray _result)
    {
        int round = 0;
        // j keeps counting across rounds, so it is a global action index, not a per-round one.
        int j = 0;
        // Both collections are cleared first, and j only grows, so BattleRound.Add never meets a
        // duplicate key.
        BattleRound.Clear();
        battle.Clear();
        foreach (ISFSArray item in _result)
        {
            foreach(SFSObject ac in item)
            {
                battle.Add(ac);
                BattleRound.Add(j,round);
                
                j += 1;
            }
           
            // An empty round adds no actions but still advances round, so round numbers in the map
            // can skip values.
            round += 1;
        }
        // The same list and dictionary instances are handed to the battle, not copies.
        _System.battle.battle.SetBattleInfo(battle, BattleRound);
    }

    private void SetBattleReward(ISFSObject _result,int r)
    {
        _System.battle.battleReward.SetBattleReward(_result, r);
    }

    #endregion



    #region 布阵
    /// <summary>
    /// 点击布阵功能时，我们初始化列表并且显示
    /// </summary>
    /// <param name="obj"></param>
    private void SetBuZhenInfo(ISFSObject _result)
    {
        // Builds the hero dictionary for the formation UI, keyed by hero id.
        ISFSArray HeroList = _result.GetSFSArray("HeroList");//将英雄们的内容填装到数组	
        int b_herolist_count = HeroList.Count;
        Dictionary<int, CHero> b_herolist = new Dictionary<int, CHero>();//英雄列表

        for (int i = 0; i < b_herolist_count; i++)
        {
            ISFSObject item_herolist = HeroList.GetSFSObject(i);
            CHero _k = GetHeroDate(item_herolist);
            // Dictionary.Add throws on a repeated key, so hero ids in "HeroList" must be unique.
            b_herolist.Add(_k.id, _k);
        }

        // "Formation" and "maxHeroCount" go to the UI without any changes.
        int[] Formation = _result.GetIntArray("Formation");
        int maxHeroCount = _result.GetInt("maxHeroCount");
        UISystemManager.uiManager.gdUI.SetBuZhenUI(b_herolist,Formation, maxHeroCount);

    }

    //保存出战陣容
    private void SetSaveFormation(ISFSObject _result)
    {

        // The reply payload is not read; a fixed localized success message is shown at level 1.
        UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("palace_code_save_formation_success"),1);
    }
    #endregion


    #region 武将
    private void SetWJHeroList(ISFSObject _result)
    {
        // These three new dictionaries are replaced straight away by the parse results below.
        Dictionary<int, CHero> b_herolist = new Dictionary<int, CHero>();//英雄列表
        Dictionary<int, heroequip> b_equiplist = new Dictionary<int, heroequip>();
        Dictionary<int, CitemInfo> bag_equiplist = new Dictionary<int, CitemInfo>();
        b_herolist = Getb_herolist(_result);
        bag_equiplist = get_bag_equip(_result);
        b_equiplist = set_hero_equip_list(_result);
        // The bag equipment is set first, then the heroes, then the equipment worn by each hero,
        // and last SetWJDate with index 0.
        UISystemManager.uiManager.gdUI.set_equiplist(bag_equiplist);
        UISystemManager.uiManager.gdUI.set_hero_list(b_herolist);
        UISystemManager.uiManager.gdUI.set_equip_list(b_equiplist); //將英雄身上裝備裝載
        UISystemManager.uiManager.gdUI.SetWJDate(b_herolist, 0);

    }
    #endregion
    #region 星宿
    private void Set_XingXiu(ISFSObject _result)
    {
        UISystemManager.uiManager.gdUI.get_xingxiu().Set_ui(_result);
    }
    private void Set_UpGradeXingxiu(ISFSObject result)
    { 
        UISystemManager.uiManager.gdUI.get_xingxiu().Set_UpGradeXingxiu(result);
    }
    private void Set_Huanhua(ISFSObject result)
    {
        // The reply text is shown at level 1 on success and at level 2 on failure. wingType is
        // updated in both cases.
        if (result.GetBool("isSuccess"))
        {
            UISystemManager.uiManager.Load_Tx_Warming(result.GetUtfString("desc"),1);
        }
        else {
            UISystemManager.uiManager.Load_Tx_Warming(result.GetUtfString("desc"),2);
        }
        Debug.Log(result.GetInt("clientWingType"));
        GameDate.wingType = result.GetInt("clientWingType");
    }
    private void Set_xingxiuFight(ISFSObject result)
    {
        // Starts the replay only when "battlemsg" has at least one key. With an empty battle
        // message, nothing happens.
        var battle = result.GetSFSObject("battlemsg");
        Debug.Log("battle" + battle.Size());
        if (battle.Size()>0)
        {
          
            // jump_ui is set before the replay starts. SetBattle reads this same reply, including
            // its top-level "effectTips".
            UISystemManager.uiManager.jump_ui = "xingxiu";
            
            StartCoroutine(SetBattle(result));
        }
    }
    #endregion
    #region 装备
    private void Set_change_equip(ISFSObject _result)
    {
        UISystemManager.uiManager.gdUI.Set_change_equip_info(_result);
        _System.music_manager.Play_effect(music_name.equip, 1f, music_name.none);

    }
    #endregion




    #region 封禄
    private void SetGDMainData(ISFSObject _result)
    {
        UISystemManager.uiManager.gdUI.SetFengluUI(_result);
    }

    private void SetLingqu(ISFSObject _result)
    {
        UISystemManager.uiManager.gdUI.SetLingqu(_result);
    }

    private void SetQZ(ISFSObject _result)
    {
        // Copies the gold costs and force counters into one QZDate, both the base set and the
        // JiangHun set, and hands it to the UI in a single call.
        FLManager.QZDate qzData = new FLManager.QZDate();

        qzData.UseGold = _result.GetInt("UseGold");
        qzData.UseGold10 = _result.GetInt("UseGold10");
        qzData.UseGold20 = _result.GetInt("UseGold20");
        qzData.Event = _result.GetUtfString("Event");
        qzData.CanForce = _result.GetBool("CanForce");
        qzData.haveForce = _result.GetInt("haveForce");
        qzData.maxForce = _result.GetInt("maxForce");


        qzData.JiangHunCanForce = _result.GetBool("JiangHunCanForce");
        qzData.JiangHunHaveForce = _result.GetInt("JiangHunHaveForce");
        qzData.UseJiangHunGold = _result.GetInt("useJiangHunGold");
        qzData.UseJiangHunGold10 = _result.GetInt("useJiangHunGold10");
        qzData.UseJiangHunGold20 = _result.GetInt("useJiangHunGold20");


        UISystemManager.uiManager.gdUI.QZ_Event(qzData);
    }

    private void SetPostion(ISFSObject _resoult)
    {
        // Bundles the current and next position, reputation, coin, jianghun and message, plus the
        // Upgrade flag, for the promotion UI.
        SGMannager.SGDate sgData = new SGMannager.SGDate();
        sgData.CurPostion = _resoult.GetUtfString("CurPostion");
        sgData.CurReputation = _resoult.GetInt("CurReputation");
        sgData.CurCoin = _resoult.GetInt("CurCoin");
        sgData.CurJianghun = _resoult.GetInt("CurJianghun");
        sgData.CurMsg = _resoult.GetUtfString("CurMsg");

        sgData.NextPostion = _resoult.GetUtfString("NextPostion");
        sgData.NextReputation = _resoult.GetInt("NextReputation");
        sgData.NextCoin = _resoult.GetInt("NextCoin");
        sgData.NextJianghun = _resoult.GetInt("NextJianghun");
        sgData.NextMsg = _resoult.GetUtfString("NextMsg");

        sgData.Upgrade = _resoult.GetBool("Upgrade");

        UISystemManager.uiManager.gdUI.SetShengGuanUI(sgData);
    }


    private void Set_HaloWingShow(ISFSObject result)
    {
        // showHalo and showConstelWing are set before ReloadShow runs. wingType is assigned only
        // after it.
        GameDate.showHalo = result.GetBool("showGuangyi");
        GameDate.showConstelWing = result.GetBool("showConstelWing");
        UISystemManager.uiManager.gdUI.get_generalui().ReloadShow();
        GameDate.wingType = result.GetInt("wingType");
    }

    #endregion

    #region  副本
    /// <summary>
    /// The dungeon handlers below pass the reply unchanged to the duplicate UI.
    /// </summary>
    void SetDuplicate(ISFSObject _result)
    {
        UISystemManager.uiManager.duplicate.SetDuplicate(_result);
    }

    private void SetDupStrongHoldPage(ISFSObject _result)
    {
        UISystemManager.uiManager.duplicate.SetDuplicateChengInfo(_result);
    }
    void SetDuplicateLevyRequest(ISFSObject _result)//副本征收
    {
        UISystemManager.uiManager.duplicate.SetCLevyRequest(_result);
    }
    void SetBuyRation(ISFSObject result)
    {
        UISystemManager.uiManager.duplicate.SetBuyRation(result);
    }
    void SetputLevyRequest(ISFSObject _result)//副本征收完成
    {
        UISystemManager.uiManager.duplicate.SetCputLevyRequest(_result);
    }
    #endregion

    #region   军团(公会)

    /// <summary>
    /// The legion handlers below pass the reply unchanged to the army UI. SetWaveMoney also passes
    /// false.
    /// </summary>
    void SetAtmyGroup(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetArmyGroup(_result);
    }
    void SetgetLegionInfoList(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetgetLegionInfoList(_result);
    }

    void SetMyLegionApplyList(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetMyLegionApplyList(_result);
    }
    void SetsendLegionApply(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetsendLegionApply(_result);
    }
    void SetcancelLegionApply(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetcancelLegionApply(_result);
    }
    void SetgetMyLegionInfo(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetMyArmyGroupInfo(_result);
    }
    void SetgetLegionMemberList(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetLegionMemberList(_result);
    }
    void SetgetLegionApplyList(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetgetLegionApplyList(_result);
    }
    void SetDismissLegion(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetDismissLegion(_result);
    }
    void SetCreateLegion(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetCreateLegion(_result);
    }
    void SetModifyLegionNotice(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetModifyLegionNotice(_result);
    }
    void SetApproveLegionMemberApply(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetApproveLegionMemberApply(_result);
    }
    void SetRefuseLegionMemberApply(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetRefuseLegionMemberApply(_result);
    }
    void SetRiseMemberToDeputy(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetRiseMemberToDeputy(_result);
    }
    void SetKickoutLegionMember(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetKickoutLegionMember(_result);
    }
    void SetDemotionDeputyToMember(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetDemotionDeputyToMember(_result);
    }
    void SetExitLegion(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetExitLegion(_result);
    }
    void SetOfferingGodInfo(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetOfferingGodInfo(_result);
    }
    void SetofferingGod(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetofferingGod(_result);
    }
    void SetcallWarlord(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetcallWarlord(_result);
    }
    void SetWaveMoney(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetWaveMoney(_result, false);
    }
    void SetjoinMoneyTree(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetjoinMoneyTree(_result);
    }
    void SetCooldownTime(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetCooldownTime(_result);
    }
    void SetLegionLogList(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetLegionLogList(_result);
    }
    void SetTransferLegionLeader(ISFSObject _result)
    {
        UISystemManager.uiManager.army.SetTransferLegionLeader(_result);
    }
    void SetGodTreeInfo(ISFSObject result)
    {
        // The reply is logged and dropped if the ArmyGroup panel is not open, or if its
        // MyArmyGroup/GodTree child is missing.
        Transform armyGroup = UISystemManager.uiManager.transform.FindChild("ArmyGroup");
        if (armyGroup == null)
        {
            Debug.Log("找不到軍團界面");
            return;
        }
        armyGroup = armyGroup.Find("MyArmyGroup/GodTree");
        if (armyGroup == null)
        {
            Debug.Log("找不到軍團神樹界面");
            return;
        }
        armyGroup.GetComponent<GodTreeManager>().SetUI(result);
    }
    void SetWaterGodtree(ISFSObject result)
    {
        // Uses the same two-step lookup as SetGodTreeInfo, but hands the reply to GetWater.
        Transform armyGroup = UISystemManager.uiManager.transform.FindChild("ArmyGroup");
        if (armyGroup == null)
        {
            Debug.Log("找不到軍團界面");
            return;
        }
        armyGroup = armyGroup.Find("MyArmyGroup/GodTree");
        if (armyGroup == null)
        {
            Debug.Log("找不到軍團神樹界面");
            return;
        }
        armyGroup.GetComponent<GodTreeManager>().GetWater(result);
    }
    void GetFruit(ISFSObject result)
    {
        // Uses the same two-step lookup as SetGodTreeInfo, but hands the reply to GetFruit.
        Transform armyGroup = UISystemManager.uiManager.transform.FindChild("ArmyGroup");
        if (armyGroup == null)
        {
            Debug.Log("找不到軍團界面");
            return;
        }
        armyGroup = armyGroup.Find("MyArmyGroup/GodTree");
        if (armyGroup == null)
        {
            Debug.Log("找不到軍團神樹界面");
            return;
        }
        armyGroup.GetComponent<GodTreeManager>().GetFruit(result);
    }


    #endregion

    #region 失去連接提示
    private void OnConnectionLost(BaseEvent evt)
    {
        // isLinkServer is cleared first, so from here on SendQuestionScenceInfo, Sendqestion and
        // SendChatMessage return without sending.
        isLinkServer = false;
        ClickTip.tipType = TipType.exit;
        Transform tran = UISystemManager.uiManager.transform;

        // Shows the lost-connection window, with the tip type set to exit, before disconnecting
        // the client.
        UISystemManager.uiManager.GetLoadWondows("Common/load_lost2", 0f, 0f);
        smartFox.Disconnect();
    }
    #endregion


    #region   网络连接

    //缓存信息，字典中添加内容超过1个以上则名字一样的消息处理
    void AddDicMsg(string key, SFSObject value, bool createUI = true)
    {
        // Each queue entry is a one-key dictionary. A null value marks a request that has no
        // payload.
        Dictionary<string, SFSObject> dic = new Dictionary<string, SFSObject>();

        dic.Add(key, value);

        // createUI is stored even when the key is already queued, so a repeated request changes
        // the stored flag but not the queued payload.
        MsgParams[key] = createUI;

        for (int i = 0; i < Msglist.Count;i++ )
        {
            // A key that is already queued is not added again, so the earlier payload is the one
            // that will be sent.
            if(Msglist[i].ContainsKey(key))
            {
                Debug.Log("find_same_key:"+key);
                return;
            }
        }

        Msglist.Add(dic);
        dic = null;
    }

    //刪除當前kay信息
    public void ReMoveDicMsg(string key)
    {
        // Releases the lock before the next request is sent, so the send below goes out at once
        // instead of being queued again.
        msgSock = false;

        // AddDicMsg keeps at most one entry for each key, so this removes that key's entry when it
        // is present.
        for (int i = 0; i < Msglist.Count; i++)
        {
            if (Msglist[i].ContainsKey(key))
            {
                Msglist.Remove(Msglist[i]);
            }
        }

        // Only the first key of the front entry is sent. That entry stays in Msglist until its own
        // key is removed by a later call.
        if(Msglist.Count>0)
        {
            foreach (string key_1 in Msglist[0].Keys)
            {
                if (Msglist[0][key_1] == null)
                {
                    // A null payload means a no-payload request. It is replayed with its stored
                    // createUI flag, or true when none is stored.
                    SendQuestionScenceInfo(key_1, false, MsgParams.ContainsKey(key_1) ? MsgParams[key_1] : true);
                }
                else
                {
                    Sendqestion(key_1, Msglist[0][key_1], false);
                }
                break;
            }
        }

    }
    /// <summary>
    /// Works like ReMoveDicMsg, except that no-payload requests are replayed with the default
    /// arguments and the stored createUI flag is ignored. Returns true in every case.
    /// </summary>
    public bool ReMove_con_DicMsg(string key)
    {
        msgSock = false;

        for (int i = 0; i < Msglist.Count; i++)
        {
            if (Msglist[i].ContainsKey(key))
            {
                Msglist.Remove(Msglist[i]);
            }
        }

        if (Msglist.Count > 0)
        {
            foreach (string key_1 in Msglist[0].Keys)
            {
                if (Msglist[0][key_1] == null)
                {
                    SendQuestionScenceInfo(key_1);
                }
                else
                {
                    Sendqestion(key_1, Msglist[0][key_1], false);
                }
                break;
            }
        }
        return true;

    }

    public void ClearDicMsgList()
    {
        // Drops every queued request and releases the lock. MsgParams keeps its flags.
        Msglist.Clear();

        msgSock = false;
    }

    public void SendQuestionScenceInfo(string value, bool showBigLoading = false, bool createUI = true)
    {

        // A request made while disconnected is dropped, not queued.
        if(!isLinkServer)
        {
            return;
        }
        // While another request is in flight, this one is queued without a payload and with its
        // createUI flag.
        if (msgSock)
        {
            AddDicMsg(value, null, createUI);
            return;
        }

        // Set before sending. In this code it is released only by ReMoveDicMsg, ReMove_con_DicMsg
        // or ClearDicMsgList.
        msgSock = true;
        Monitor.LogBegin(value);
        SmartFoxConnection.SendExtensionMessage(value);
        // The loading indicator is shown for every key except the four listed in break_loading.
        if (break_loading(value))
            SetLoading(true, false);
        // Starts the switch loading for "User.mainData" only when it is not the first entry and no
        // Main_UI is present.
        if (value == "User.mainData" && !UIManager.firsttime_in && UISystemManager.uiManager.transform.FindChild("Main_UI") == null)
        {
            UISwitchLoading.StartLoading();
        }
        if (createUI)
        {
            UISystemManager.uiManager.GetCurLoadUI(value, true);
        }
    }

    public void SendQuestionScenceInfo(string value, int loadType)
    {

        // Any nonzero loadType shows the attack loading first. The request is then sent with
        // createUI true.
        if (loadType != 0)
        {
            LoadingType.AtkLoading();
        }
        SendQuestionScenceInfo(value,false,true);
    }


    public void Sendqestion(string value, ISFSObject _sfsObj,bool showBigLoading = false)
    {

        if(!isLinkServer)
        {
            return;
        }

        // A queued request keeps its payload and gets the default createUI of true.
        if (msgSock)
        {
            AddDicMsg(value, (SFSObject)_sfsObj);
            return;
        }

        msgSock = true;

        Monitor.LogBegin(value);

        SmartFoxConnection.SendExtensionMessage(value, _sfsObj);

        if(break_loading(value))
        {
            SetLoading(true, false);
        }

        // Unlike the payload-free overload, the current load UI is always requested here.
        UISystemManager.uiManager.GetCurLoadUI(value, true);
    }



    public void Sendqestion(string value, ISFSObject _sfsObj, int loadType)
    {
        if (loadType != 0)
        {
            LoadingType.AtkLoading();
        }
        Sendqestion(value, _sfsObj,false);
    }


    /// <summary>
    /// Chat goes out directly: it ignores msgSock and is never queued, but it is still dropped when
    /// disconnected.
    /// </summary>
    public void SendChatMessage(SFSObject _sfsObj)
    {
        if(!isLinkServer)
        {
            return;
        }
        SmartFoxConnection.SendExtensionMessageChat(_sfsObj);
    }

    bool break_loading(string value)
    {
        // Returns false only for the four listed keys and true for every other key.
        bool value_b = true;
        switch (value)
        {
            case "WorldBoss.getWorldBossInfo":
            case "Dungeons.clearStrongHoldOnce":
            case "LegionBoss.autoChallageLegionBoss":
            case "WorldBoss.autoChallageWorldBoss":
                value_b = false;
                break;
        }
        if (value_b)
        {
            return true;
        }
        return false;
    }
    #endregion

    #region world
    void Set_SBF_hero_equip(ISFSObject _result)
    {

        // The equipment list is always set. After that, only the first panel found, in the order
        // NQH, QH, FM, ZZ, JX, gets the hero data. If none is open, nothing else is updated.
        Dictionary<int, CHero> b_herolist = new Dictionary<int, CHero>();//英雄列表
        Dictionary<int, heroequip> b_equiplist = new Dictionary<int, heroequip>();
        b_herolist = Getb_herolist(_result);
        b_equiplist = set_hero_equip_list(_result);
        UISystemManager.uiManager.sbfUI.set_equip_list(b_equiplist);
        if(UISystemManager.uiManager.sbfUI.transform.FindChild("NQH_UI"))
            UISystemManager.uiManager.sbfUI.SetQHDate(b_herolist, "nqh");
        else if(UISystemManager.uiManager.sbfUI.transform.FindChild("QH_UI"))
            UISystemManager.uiManager.sbfUI.SetQHDate(b_herolist, "qh");
        else if(UISystemManager.uiManager.sbfUI.transform.FindChild("FM_UI"))
        {
            UISystemManager.uiManager.sbfUI.set_hero_list(b_herolist);
            UISystemManager.uiManager.sbfUI.transform.FindChild("FM_UI").GetComponent<FMManager>().SetStart();
        }
        else if (UISystemManager.uiManager.sbfUI.transform.FindChild("ZZ_UI"))
        {
            UISystemManager.uiManager.sbfUI.set_hero_list(b_herolist);
            UISystemManager.uiManager.sbfUI.transform.FindChild("ZZ_UI").GetComponent<ZZManager>().SetStart();
        }
        else if (UISystemManager.uiManager.sbfUI.transform.FindChild("JX_UI"))
        {
            UISystemManager.uiManager.sbfUI.set_hero_list(b_herolist);
            UISystemManager.uiManager.sbfUI.transform.FindChild("JX_UI").GetComponent<JXManager>().SetStart();
        }
    }


    Dictionary<int, CitemInfo> get_tool_list(ISFSObject result)
    {
        // Keyed by myToolId, so Dictionary.Add throws if two tools share an id.
        ISFSArray list = result.GetSFSArray("toolList");
        Dictionary<int, CitemInfo> datelist = new Dictionary<int, CitemInfo>();
        int j = list.Count;
        for (int i = 0; i < j; i++)
        {
            ISFSObject item = list.GetSFSObject(i);
            CitemInfo d_item = getb_item(item);
            datelist.Add(d_item.myToolId, d_item);
        }
        return datelist;
    }

    void GettoolList(ISFSObject _resoult)
    {
        ISFSArray list = _resoult.GetSFSArray("toolList");
        Dictionary<int, CitemInfo> datelist = new Dictionary<int, CitemInfo>();
        int j = list.Count;
        // requestType 1 and 3, and any value not listed, do nothing. 2 loads bag equipment and 4
        // loads gems.
        switch (_resoult.GetInt("requestType"))
        {
            case 1://升级材料
                break;
            case 2://装备
                datelist = get_bag_equip(_resoult);
                UISystemManager.uiManager.sbfUI.set_equiplist(datelist);
                UISystemManager.uiManager.sbfUI.SetBBDate(datelist);
                break;
            case 3:
                break;
            case 4://宝石
                // The gem list is keyed by myToolId, the same way as in get_tool_list.
                for (int i = 0; i < j; i++)
                {
                    ISFSObject item = list.GetSFSObject(i);
                    CitemInfo d_item = getb_item(item);
                    datelist.Add(d_item.myToolId, d_item);
                }
                UISystemManager.uiManager.sbfUI.set_jewellist(datelist);
                if (UISystemManager.uiManager.sbfUI.transform.FindChild("HC_UI") != null)
                {
                    Debug.Log("HC");
                    UISystemManager.uiManager.sbfUI.transform.FindChild("HC_UI").GetComponent<HCManager>().SetBaoshiList(datelist);
                }
                // For the inlay panel a second list is built keyed by position 0 to count-1, so
                // repeated tool ids are kept there. Gem info is then shown starting at index 0.
                if(UISystemManager.uiManager.sbfUI.transform.FindChild("XQ_UI")!=null)
                {
                    Dictionary<int, CitemInfo> jewel_list = new Dictionary<int, CitemInfo>();
                    for (int i = 0; i < j; i++)
                    {
                        ISFSObject item1 = list.GetSFSObject(i);
                        CitemInfo d_item1 = getb_item(item1);
                        jewel_list.Add(i, d_item1);

                    }
                    UISystemManager.uiManager.sbfUI.set_numjewellist(jewel_list);
                    UISystemManager.uiManager.sbfUI.transform.FindChild("XQ_UI").GetComponent<XQManager>().Set_yushi_info(0);
                }
                break;
        }
    }
    #endregion
}
