/*
 * Drives the legion resource war screens by turning server replies (ISFSObject) into a state
 * value, a shared rank list and a result record. It also swaps which child screen exists under
 * this transform and forwards data to the signup or battle ("Waring_UI") child views. Handlers
 * first check which of "Signup_UI" or "Waring_UI" is currently a child, with Signup_UI checked
 * first, then parse into m_rankList and rebuild rows with UpdateRankList. Several handlers answer
 * by sending further requests through _System.netWorld. A flag on UISystemManager.uiManager
 * carries a pending result request from HandleBattleCloseRequest to
 * HandleGetRegionWarStateRequest, and ClearChild is the shared helper for removing child screens
 * or rows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

public class LegionResourceWarManager : MonoBehaviour {

    /// <summary>
    /// Prefix for instantiated rank rows, which UpdateRankList names item_0, item_1 and so on by
    /// their index in m_rankList.
    /// </summary>
    public const string RANK_ITEM_PREP = "item_";

    // Use this for initialization
    void Start()
    {

    }

    // 子界面内容
    public class ResultData
    {
        public Info                 army    = new Info();             // 军团相关
        public Info                 me      = new Info();             // 个人相关

        public class Info
        {
            public string           first;                          // 第一名
            public string           second;                         // 第二名
            public string           third;                          // 第三名
            public int              rank;                           // 当前排名
            public int              score;                          // 积分
        }
    }

    /// <summary>
    /// Only HandleGetLegionWarResult sets this, so it stays null until the first result reply;
    /// GetResultData hands it to the result screen.
    /// </summary>
    private ResultData  m_resultData;

    /// <summary>
    /// The numeric values line up with the server's warState integer, which SetState casts
    /// directly.
    /// </summary>
    public enum WAR_STATE
    {
        signup          = 0,                                    // 报名
        choose          = 1,                                    // 出战武将
        battling        = 2,                                    // 战斗中
        battle_end      = 3,                                    // 战斗结束
        finish          = 4,                                    // 显示结果
        unknown         = 5,
    };

    /// <summary>
    /// Built by ViewTypeRequest and handed to the ArmyTip help view by OnClickViewType.
    /// </summary>
    private WarEnrollInfo   EnrollInfo;
    /// <summary>
    /// Starts as unknown, and every SetState call overwrites it; a reply without "warState" resets
    /// it to unknown.
    /// </summary>
    private WAR_STATE       m_state         = WAR_STATE.unknown;
    private bool            m_isLose        = false;
    public GameObject       m_objCheckSignStatus;

    /// <summary>
    /// The cast does not range-check, so a warState outside 0–5 is stored as an unnamed enum value.
    /// A fightingState of 1 sets m_isLose false and any other value sets it true, while a missing
    /// key leaves m_isLose as it was.
    /// </summary>
    public void SetState(ISFSObject result)
    {
        if (result.ContainsKey("warState"))
        {
            m_state = (WAR_STATE)(0 + result.GetInt("warState"));
        }
        else
        {
            m_state = WAR_STATE.unknown;
        }

        if (result.ContainsKey("fightingState"))
        {
            int st = result.GetInt("fightingState");
            if (st == 1)
            {
                // 战斗中
                m_isLose = false;
            }
            else
            {
                // 没有参战或战败
                m_isLose = true;
            }
        }
    }

    public WAR_STATE GetState()
    {
        return m_state;
    }

    // 军团排行榜
    public class RankItemInfo
    {
        /// <summary>
        /// Shared row fields: name_1 fills the row's "first" label and name_2 its "sub" label, e.g.
        /// legion name and leader for army ranks, player and legion for personal ranks.
        /// </summary>
        public int              rank;
        public string           name_1;
        public string           name_2;
        public int              country;
        public int              socre;
    }

    /// <summary>
    /// Army view over RankItemInfo that maps name_1 and name_2 to legion and leader names.
    /// </summary>
    public class RankItemInfoArmy : RankItemInfo
    {
        public string           ArmyName        { get { return name_1; } set { name_1 = value; } }
        public string           LeaderName      { get { return name_2; } set { name_2 = value; } }
    }
    /// <summary>
    /// Personal view that maps name_1 to the player's name and name_2 to the legion name.
    /// </summary>
    public class RankItemInfoPersonal : RankItemInfo
    {
        public string           Name            { get { return name_1; } set { name_1 = value; } }    
        public string           ArmyName        { get { return name_2; } set { name_2 = value; } } 
        public int              userId;
        public int              roleId;
    }
    /// <summary>
    /// Holds the entries of whichever ranking was parsed last; army and personal parses share this
    /// list and each clears it first.
    /// </summary>
    private ArrayList       m_rankList      = new ArrayList();

    // 解析排行榜
    public void SetArmyRankList(ISFSObject result)
    {
        // Clearing first makes a reply replace the list rather than append to it, and an empty
        // "list" array leaves no rows. Entries keep server order, and the displayed rank comes
        // from rankId, not from position.
        m_rankList.Clear();

        ISFSArray list = result.GetSFSArray("list");
        foreach (ISFSObject item in list)
        {
            RankItemInfo info   = new RankItemInfo();
            info.country        = item.GetInt("contryId");
            info.rank           = item.GetInt("rankId");
            info.name_1         = item.GetUtfString("legionName");
            info.name_2         = item.GetUtfString("legionUserRoleName");
            info.socre          = item.GetInt("warExploit");

            m_rankList.Add(info);
        }
    }

    // 解析排行榜
    public void SetPersonalRankList(ISFSObject result)
    {
        // Same parse as the army list, but with the player's role name in name_1 and the legion
        // name in name_2, so each row shows the player first.
        m_rankList.Clear();

        ISFSArray list = result.GetSFSArray("list");
        foreach (ISFSObject item in list)
        {
            RankItemInfo info   = new RankItemInfo();
            info.country        = item.GetInt("contryId");
            info.rank           = item.GetInt("rankId");
            info.name_1         = item.GetUtfString("userRoleName");
            info.name_2         = item.GetUtfString("legionName");
            info.socre          = item.GetInt("warExploit");

            m_rankList.Add(info);
        }
    }

    /// <summary>
    /// Rebuilds the army rows in whichever screen is open and resizes the clip area only inside
    /// Waring_UI; if neither screen is a child, nothing happens.
    /// </summary>
    public void UpdateArmyRankList()
    {
        Transform tran;
        if ((tran = transform.FindChild("Signup_UI")) != null)
        {
            Transform tranRank  = tran.FindChild("ArmyRank");
            Transform tranList  = tranRank.FindChild("List");
            Transform tranSrcBar= tranRank.FindChild("Scroll Bar");

            UpdateRankList(tranList, false);
        }
        else if ((tran = transform.FindChild("Waring_UI")) != null)
        {
            Transform tranContent   = tran.FindChild("Content");
            Transform tranRank      = tranContent.FindChild("ArmyRank");
            Transform tranList      = tranRank.FindChild("List");
            Transform tranSrcBar    = tranRank.FindChild("Scroll Bar");

            UpdateRankList(tranList, true);
        }
    }

    /// <summary>
    /// Personal counterpart of UpdateArmyRankList, with the same lookup order but using the
    /// PersonalRank node.
    /// </summary>
    public void UpdatePersonalRankList()
    {
        Transform tran;
        if ((tran = transform.FindChild("Signup_UI")) != null)
        {
            Transform tranRank  = tran.FindChild("PersonalRank");
            Transform tranList  = tranRank.FindChild("List");
            Transform tranSrcBar= tranRank.FindChild("Scroll Bar");

            UpdateRankList(tranList, false);
        }
        else if ((tran = transform.FindChild("Waring_UI")) != null)
        {
            Transform tranContent   = tran.FindChild("Content");
            Transform tranRank      = tranContent.FindChild("PersonalRank");
            Transform tranList      = tranRank.FindChild("List");
            Transform tranSrcBar    = tranRank.FindChild("Scroll Bar");

            UpdateRankList(tranList, true);
        }   
    }

    /// <summary>
    /// Redraws all rows from m_rankList under listTran. A null listTran (no matching screen)
    /// returns before any work, leaving m_rankList parsed but undrawn.
    /// </summary>
    public void UpdateRankList(Transform listTran, bool resize)
    {
        if (listTran == null)
        {
            return;
        }
        if (resize)
        {
            // panel size
            var panel           = listTran.GetComponent<UIPanel>();
            var range           = panel.clipRange;
            // NGUI clipRange holds center x, center y, width and height; x and width are kept
            // while center y and height are replaced for the battle screen.
            panel.clipRange     = new Vector4(range.x, -117.8f, range.z, 320f);
        }

        // An empty except list removes every existing row before the new ones are added.
        ClearChild(listTran, new string[0]);
        GameObject prep     = Resources.Load("UI/Armywar/Rank_Item") as GameObject;
        for (int i = 0; i < m_rankList.Count; i++)
        {
            GameObject go   = Instantiate(prep) as GameObject;
            go.name         = RANK_ITEM_PREP + i; 
            Transform trans = go.transform;
            trans.parent    = listTran;
            // Assigning parent keeps the world transform, so the prefab's local scale and position
            // are copied back afterwards.
            trans.localScale    = prep.transform.localScale;
            trans.localPosition = prep.transform.localPosition;
            trans.name          =  go.name;
            RankItemInfo info   = (RankItemInfo)m_rankList[i];

            // 名字， 绑定的跳转事件
            trans.FindChild("first").GetComponent<UILabel>().text       = info.name_1;
            trans.FindChild("sub").GetComponent<UILabel>().text         = info.name_2;
            trans.FindChild("count").GetComponent<UILabel>().text       = info.socre.ToString();
            trans.FindChild("country").GetComponent<UISprite>().spriteName = _System.pubElemt.GetRoleCity(info.country);
            trans.FindChild("rank").GetComponent<ImageNumber>().SetNum(info.rank);
        }
        // Flags the UIGrid to reposition its children, so the grid arranges the rows that all
        // start at the prefab's local position.
        listTran.GetComponent<UIGrid>().repositionNow  = true; 
    }

    // 解析UI
    void CreateUI(string name)
    {
        // 避免重复创建
        if (transform.FindChild(name) != null)
        {
            return ;
        }

        // Removes every other child screen except Main_UI and instruction before loading the named
        // one from the Armywar set.
        ClearChild(transform, new string[]{ "Main_UI","instruction" });
        UISystemManager.uiManager.GetLoadUI("Armywar", transform, name, false);
    }

    /// <summary>
    /// The open screen gets its basic fields first, then the army ranking is parsed and drawn into
    /// that screen's ArmyRank list. Resize is true only for Waring_UI, and with neither screen open
    /// the list is parsed but not drawn.
    /// </summary>
    public void HandleGetArmyListRequest(ISFSObject result)
    {
        Transform listTran  = null;
        bool resize = false;

        Transform tranUI;
        if ((tranUI = transform.FindChild("Signup_UI")) != null)
        {
            tranUI.GetComponent<LegionResourceWarSignupUI>().SetDataFromSfs(result);
            listTran        = transform.FindChild("Signup_UI").FindChild("ArmyRank").FindChild("List");
        }
        else if ((tranUI = transform.FindChild("Waring_UI")) != null)
        {
            tranUI.GetComponent<LegionResourceWarWaringUI>().SetBasicDataFromSfs(result);
            listTran        = transform.FindChild("Waring_UI").FindChild("Content").FindChild("ArmyRank").FindChild("List");
            resize          = true;
        }

        SetArmyRankList(result);
        UpdateRankList(listTran, resize);
    }

    /// <summary>
    /// Personal-ranking counterpart of HandleGetArmyListRequest, drawing into the PersonalRank
    /// list.
    /// </summary>
    public void HandleGetPersonalListRequest(ISFSObject result)
    {
        Transform listTran  = null;
        bool resize = false;
        Transform tranUI;
        if ((tranUI = transform.FindChild("Signup_UI")) != null)
        {
            tranUI.GetComponent<LegionResourceWarSignupUI>().SetDataFromSfs(result);
            listTran        = transform.FindChild("Signup_UI").FindChild("PersonalRank").FindChild("List");
        }
        else if ((tranUI = transform.FindChild("Waring_UI")) != null)
        {
            transform.FindChild("Waring_UI").GetComponent<LegionResourceWarWaringUI>().SetBasicDataFromSfs(result);
            listTran        = transform.FindChild("Waring_UI").FindChild("Content").FindChild("PersonalRank").FindChild("List");
            resize          = true;
        }
        SetPersonalRankList(result);
        UpdateRankList(listTran, resize);
    }


    /// <summary>
    /// After updating state, a finished war triggers a request for the final result; otherwise an
    /// open Waring_UI gets the basic data and choose list. An unfinished war with no Waring_UI open
    /// does nothing more.
    /// </summary>
    public void HandleChoosingRequest(ISFSObject result)
    {
        SetState(result);

        if (m_state == WAR_STATE.finish)
        {
            _System.netWorld.SendQuestionScenceInfo("LegionResourceWar.getLegionResourceWarResult");
        }
        else
        {
            Transform tranUI;
            if ((tranUI = transform.FindChild("Waring_UI")) != null)
            {
                tranUI.GetComponent<LegionResourceWarWaringUI>().SetBasicDataFromSfs(result);
                tranUI.GetComponent<LegionResourceWarWaringUI>().SetChooseList(result);
            }
        }
    }

    /// <summary>
    /// States 0, -1 and 4 always show signup with the sign-status object turned on. Any other state
    /// shows the battle screen when isInEnroll is true and signup otherwise, leaving the
    /// sign-status object as it was; e.g. state 2 with isInEnroll false shows Signup_UI.
    /// </summary>
    public void HandleGetRegionWarStateRequest(ISFSObject result)
    {
        int state       = result.GetInt("legionWarState");
        bool isInEnroll = result.GetBool("isInEnroll");
        ClearChild(transform, new string[]{ "Main_UI","instruction" });

        if (state == 0 || state == -1 || state == 4)
        {
            // 显示报名界面
            SetCheckSignStateEnable(true);
            UIManager.CreateAssestUnique("UI/LegionResourceWar/Signup_UI", string.Empty, this.transform, GameLayer.UI);
        }
        else if (isInEnroll)
        {
            // 显示战役
            SetCheckSignStateEnable(false);
            UIManager.CreateAssestUnique("UI/LegionResourceWar/Waring_UI", string.Empty, this.transform, GameLayer.UI);
        }
        else
        {
            // 显示报名界面
            UIManager.CreateAssestUnique("UI/LegionResourceWar/Signup_UI", string.Empty, this.transform, GameLayer.UI);
        }

        // Consumes the flag set by HandleBattleCloseRequest, so the result request goes out once
        // and the flag is cleared.
        if (UISystemManager.uiManager.m_haveResultTips)
        {
            _System.netWorld.SendQuestionScenceInfo("LegionResourceWar.getLegionResourceWarResult");
            UISystemManager.uiManager.m_haveResultTips  = false;
        }
    }

    public ResultData GetResultData()
    {
        return m_resultData;
    }

    public void HandleGetLegionWarResult(ISFSObject result)
    {
        // A fresh record replaces the old one before Result_UI is created, so the result view
        // reads these values when it starts. Only rankId 1, 2 and 3 fill names: other ranks are
        // ignored, a missing rank leaves its name null, and a repeated rankId keeps the last name.
        m_resultData            = new ResultData();
        m_resultData.army.rank  = result.GetInt("myLegionRankId");
        m_resultData.army.score = result.GetInt("myLegionWarExploit");
        m_resultData.me.rank    = result.GetInt("myRankId");
        m_resultData.me.score   = result.GetInt("myWarExploit");

        ISFSArray first = result.GetSFSArray("legion");
        foreach (ISFSObject ret in first)
        {
            int rankId          = ret.GetInt("rankId");
            string name         = ret.GetUtfString("name");
            switch (rankId)
            {
                case 1:
                    m_resultData.army.first     = name;
                    break;
                case 2:
                    m_resultData.army.second    = name;
                    break;
                case 3:
                    m_resultData.army.third     = name;
                    break;
            }
        }

        // The "personal" array fills the me block, so me.first to me.third are the top players
        // while me.rank and me.score are this player's own values.
        ISFSArray personalRanks = result.GetSFSArray("personal");
        foreach (ISFSObject ret in personalRanks)
        {
            int rankId          = ret.GetInt("rankId");
            string name         = ret.GetUtfString("name");
            switch (rankId)
            {
                case 1:
                    m_resultData.me.first       = name;
                    break;
                case 2:
                    m_resultData.me.second      = name;
                    break;
                case 3:
                    m_resultData.me.third       = name;
                    break;
            }
        }

        UIManager.CreateAssestUnique("UI/LegionResourceWar/Result_UI", string.Empty, this.transform, GameLayer.UI);
    }

    // 出战战报
    public void HandleBattleResultRequest(ISFSObject result)
    {
        // A fightingState of 1 hides loading and asks for live fighting data; any other value asks
        // for the war list instead.
        int a           = result.GetInt("fightingState");
        if (a == 1)
        {
            // 战斗中
            _System.netWorld.SetLoading(false, false);
            _System.netWorld.SendQuestionScenceInfo("LegionResourceWar.getLegionResourceWarFightingData");
        }
        else
        {
            _System.netWorld.SendQuestionScenceInfo("LegionResourceWar.getLegionResourceWarList");
        }
    }

    // 战斗结束
    public void HandleBattleCloseRequest(ISFSObject result)
    {
        // While still fighting, this requests fighting data and marks a result as due, which
        // HandleGetRegionWarStateRequest sends later; otherwise the result is requested at once.
        int a       = result.GetInt("fightingState");

        if (a == 1)
        {
            _System.netWorld.SendQuestionScenceInfo("LegionResourceWar.getLegionResourceWarFightingData");
            UISystemManager.uiManager.m_haveResultTips          = true;

        }
        else
        {
            _System.netWorld.SendQuestionScenceInfo("LegionResourceWar.getLegionResourceWarResult");
        }
    }

    // 报名大师
    public void ViewTypeRequest(ISFSObject result)
    {
        // Replaces any earlier enroll info, reading the enroll and unEnroll arrays as plain
        // strings in server order.
        EnrollInfo                  = new WarEnrollInfo();
        EnrollInfo.legionMemberCount= result.GetInt("legionMemberCount");
        EnrollInfo.enroll           = new List<string>();
        foreach (string ah in result.GetSFSArray("enroll"))
        {
            EnrollInfo.enroll.Add(ah);
        }
        EnrollInfo.unEnroll         = new List<string>();
        foreach (string ah in result.GetSFSArray("unEnroll"))
        {
            EnrollInfo.unEnroll.Add(ah);
        }
        // If ArmyTip is already open, OnClickViewType returns early, so the new info is stored but
        // not pushed to the open tip.
        OnClickViewType();
    }

    public class WarEnrollInfo
    {
        public List<string> enroll;
        public List<string> unEnroll;
        public int          legionMemberCount;
    }

    /// <summary>
    /// Opens the ArmyTip view once and passes it EnrollInfo, which is still null if ViewTypeRequest
    /// has never run.
    /// </summary>
    public void OnClickViewType()
    {
        Transform tran      = transform.FindChild("ArmyTip");
        if (tran != null)
        {
            return ;
        }
        tran                = UISystemManager.uiManager.GetLoadUI("ArmyGroup", transform, "ArmyTip", false);
        if (tran != null)
        {
            HelpUIinfo help = tran.GetComponent<HelpUIinfo>();
            help.SetRegistrationTypeInfo(EnrollInfo);
        }
    }

    // 清除子节点， 保留指定名字的节点
    public static void ClearChild(Transform tran, params string[] excepts)
    {
        // Children are collected first and destroyed after the scan, so the loop's indexes don't
        // shift. Names in excepts survive and duplicates there are harmless, while a null array
        // keeps no child.
        List<GameObject> removeList         = new List<GameObject>();
        Dictionary<string, bool> exceptMap  = new Dictionary<string, bool>();
        if (excepts != null)
        {
            for (int i = 0; i < excepts.Length; i++)
            {
                exceptMap[excepts[i]] = true;
            }
        }
        if (tran == null)
        {
            return;
        }
        for (int i = 0; i < tran.GetChildCount(); i++)
        {
            if (!exceptMap.ContainsKey(tran.GetChild(i).name))
            {
                removeList.Add(tran.GetChild(i).gameObject);
            }
        }
        for (int i = 0; i < removeList.Count; i++)
        {
            Destroy(removeList[i]);
        }
    }

    public void SetCheckSignStateEnable(bool enable)
    {
        // Switches the sign-status object and all its children on or off; expects
        // m_objCheckSignStatus to be set.
        m_objCheckSignStatus.SetActiveRecursively(enable);
    }

    public void OnResponseCollect(ISFSObject result)
    {
        // 战斗结束， 等待评级， 採集界面
        Transform tranUI;
        // Only the battle screen handles this reply; with no Waring_UI open it is dropped.
        if ((tranUI = transform.FindChild("Waring_UI")) != null)
        {
            tranUI.GetComponent<LegionResourceWarWaringUI>().OnResponseCollect(result);
        }
    }
}
