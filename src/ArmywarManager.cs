/*
 * Drives the legion war screens from server responses. Handler methods take an ISFSObject, store
 * state, ranking rows or result data on this component, and then swap or refresh the child UI
 * under this transform. Which child exists decides the path: Signup_UI is checked before
 * Waring_UI, and rank lists are redrawn inside whichever one is found. m_state and m_isLose, set
 * by SetState, steer the choosing and battle handlers, which send follow-up requests through
 * _System.netWorld. The final result is requested either at once or, through the m_haveResultTips
 * flag, after the next war state response.
 */
using UnityEngine;
using System.Collections;
using Sfs2X.Entities.Data;
using System.Collections.Generic;
/// <summary>
/// Armywar Manager.
/// </summary>
public class ArmywarManager : MonoBehaviour
{
    /// <summary>
    /// Prefix for the names of rank rows built by UpdateRankList, giving item_0, item_1 and so on
    /// in list order.
    /// </summary>
    public const string RANK_ITEM_PREP = "item_";
    //战区对战info
    public class RankItemInfo
    {
        public int rank;
        /// <summary>
        /// Shown in the row's "first" label.
        /// </summary>
        public string name_1; //军团名字/战区
        /// <summary>
        /// Shown in the row's "sub" label.
        /// </summary>
        public string name_2; //权限名称/任期
        public int country;
        /// <summary>
        /// Filled from warExploit and shown in the row's "count" label.
        /// </summary>
        public int socre; //积分
    }

    /// <summary>
    /// Typed names over the base fields for legion rows: ArmyName reads and writes name_1, and
    /// LeaderName reads and writes name_2.
    /// </summary>
    public class RankItemInfoArmy : RankItemInfo
    {
        //军团积分对战info
        public string ArmyName { get { return name_1; } set { name_1 = value; } }
        public string LeaderName { get { return name_2; } set { name_2 = value; } }
    }
    /// <summary>
    /// Typed names over the base fields for player rows: Name is name_1 and ArmyName is name_2, the
    /// same layout SetPersonalRankList writes.
    /// </summary>
    public class RankItemInfoPersonal : RankItemInfo
    {
        //个人对战info
        public int userId;
        public int roleId;
        public string ArmyName { get { return name_2; } set { name_2 = value; } }
        public string Name { get { return name_1; } set { name_1 = value; } }
    }

    /// <summary>
    /// Integer values match legionWarState as sent by the server. unknown is set locally when that
    /// key is absent.
    /// </summary>
    public enum WAR_STATE
    {
        signup = 0, //等待报名
        choose	 = 1,	//等待报名或时段对阵(周二)
        battling = 2,	//时段对战(周二~周四) 数据请求
        battle_end = 3, //时段对战结束(周二~周四) 数据请求
        finish = 4,	//总结阶段(周五) 结果出现
        unknown = 5
    }

    /// <summary>
    /// Enrollment overview built by ViewTypeRequest and handed to the ArmyTip panel.
    /// </summary>
    public class WarEnrollInfo
    {
        public List<string> enroll;    //报名军团
        public List<string> unEnroll;  //取消军团
        public int legionMemberCount; //报名军团总人数
    }

    /// <summary>
    /// End-of-war summary built by HandleGetLegionWarResult and read by ArmywarResultUI. army holds
    /// legion standings and me holds personal standings.
    /// </summary>
    public class ResultData
    {
        /// <summary>
        /// first, second and third are the names at ranks 1 to 3, and they stay null if no entry
        /// with that rank arrives. rank and score are the player's own legion's or the player's own
        /// values.
        /// </summary>
        public class Info
        {
            public string first;
            public string second;
            public string third;
            public int rank;
            public int score;
        }

        public Info army = new Info();
        public Info me = new Info();
    }
    private ResultData m_resultData;
    /// <summary>
    /// Stays null until ViewTypeRequest runs; OnClickViewType passes whatever is stored here.
    /// </summary>
    private WarEnrollInfo EnrollInfo;

    /// <summary>
    /// One shared list of RankItemInfo for both legion and personal rankings. Each Set*RankList
    /// call replaces its contents, and UpdateRankList draws whatever was set last.
    /// </summary>
    ArrayList m_rankList = new ArrayList();

    WAR_STATE m_state = WAR_STATE.unknown;
    /// <summary>
    /// True when the last fightingState was anything other than 1. It keeps its old value
    /// (initially false) when a response lacks that key.
    /// </summary>
    bool m_isLose;

    #region interface
    /// <summary>
    /// The cast keeps any integer, so a server value outside 0 to 5 becomes an enum value with no
    /// name rather than unknown.
    /// </summary>
    public void SetState(ISFSObject result)
    {
        if (result.ContainsKey("legionWarState"))
        {
            m_state = (WAR_STATE)(0 + result.GetInt("legionWarState"));
        }
        else
        {
            m_state = WAR_STATE.unknown;
        }
        if (result.ContainsKey("fightingState")) 
        {
            int state = result.GetInt("fightingState");
            if (state == 1) { 
                m_isLose = false; 
            }
            else { 
                m_isLose = true; 
            }
        }
    }

    public WAR_STATE GetState() { return m_state; }

    /// <summary>
    /// Replaces m_rankList with legion rows: legion name goes to name_1, the role name to name_2,
    /// and war exploit to the score.
    /// </summary>
    public void SetArmyRankList(ISFSObject result)
    {
        m_rankList.Clear();
        ISFSArray rank = result.GetSFSArray("list");
        foreach (ISFSObject info in rank)
        {
            RankItemInfo rankInfo = new RankItemInfo();
            rankInfo.country = info.GetInt("contryId");
            rankInfo.rank = info.GetInt("rankId");
            rankInfo.name_1 = info.GetUtfString("legionName");
            rankInfo.name_2 = info.GetUtfString("legionUserRoleName");
            rankInfo.socre = info.GetInt("warExploit");
            m_rankList.Add(rankInfo);
        }
    }
    /// <summary>
    /// Same as SetArmyRankList, but with the player's role name in name_1 and legion name in
    /// name_2, so the row's first label shows the player.
    /// </summary>
    public void SetPersonalRankList(ISFSObject result)
    {
        m_rankList.Clear();
        ISFSArray rank = result.GetSFSArray("list");
        foreach (ISFSObject info in rank)
        {
            RankItemInfo rankInfo = new RankItemInfo();
            rankInfo.country = info.GetInt("contryId");
            rankInfo.rank = info.GetInt("rankId");
            rankInfo.name_1 = info.GetUtfString("userRoleName");
            rankInfo.name_2 = info.GetUtfString("legionName");
            rankInfo.socre = info.GetInt("warExploit");
            m_rankList.Add(rankInfo);
        }
    }

    /// <summary>
    /// Starts this instance.
    /// </summary>
    void Start()
    {
        
    }

    /// <summary>
    /// Updates the army rank list.
    /// </summary>
    public void UpdateArmyRankList()
    {
        // Signup_UI is tried first and takes priority. Only when it is missing does the Waring_UI
        // path run, which is nested one level deeper under Content and uses the resized clip.
        UnityEngine.Transform tran = null;

        tran = this.transform.FindChild("Signup_UI");
        if (null != tran)
        {
            UnityEngine.Transform armyRank = tran.FindChild("ArmyRank");
            UnityEngine.Transform list = armyRank.FindChild("List");
            UnityEngine.Transform scrollbar = armyRank.FindChild("Scroll Bar");
            this.UpdateRankList(list, false);
            return;
        }
        tran = this.transform.FindChild("Waring_UI");
        if (null != tran)
        {
            UnityEngine.Transform waring = tran.FindChild("Content");
            UnityEngine.Transform armyRank = waring.FindChild("ArmyRank");
            UnityEngine.Transform list = armyRank.FindChild("List");
            UnityEngine.Transform scrollbar = armyRank.FindChild("Scroll Bar");
            this.UpdateRankList(list, true);
            return;
        }
    }

    /// <summary>
    /// Updates the personal rank list.
    /// </summary>
    public void UpdatePersonalRankList()
    {
        UnityEngine.Transform tran = null;

        tran = this.transform.FindChild("Signup_UI");
        if (null != tran)
        {
            UnityEngine.Transform personalRank = tran.FindChild("PersonalRank");
            UnityEngine.Transform list = personalRank.FindChild("List");
            UnityEngine.Transform scrollbar = personalRank.FindChild("Scroll Bar");
            this.UpdateRankList(list, false);
            return;
        }
        tran = this.transform.FindChild("Waring_UI");
        if (null != tran)
        {
            UnityEngine.Transform waring = tran.FindChild("Content");
            UnityEngine.Transform personalRank = waring.FindChild("PersonalRank");
            UnityEngine.Transform list = personalRank.FindChild("List");
            UnityEngine.Transform scrollbar = personalRank.FindChild("Scroll Bar");
            this.UpdateRankList(list, true);
            return;
        }
    }

    /// <summary>
    /// Updates the rank list.
    /// </summary>
    /// <param name="listTran">List tran.</param>
    /// <param name="resize">scroll view with clipping.</param>
    public void UpdateRankList(UnityEngine.Transform listTran, bool resize)
    {
        if (null == listTran)
        {
            return;
        }

        //有些地方不知道为什么panel裁剪的时候显示不出
        if (resize)
        {
            // Keeps the clip's x and z and forces y to -128 and w to 330. This applies only to the
            // Waring_UI lists, where the existing comment notes that items otherwise failed to
            // show.
            UIPanel panel = listTran.GetComponent<UIPanel>();
            Vector4 cRange = panel.clipRange;
            panel.clipRange = new Vector4(cRange.x, -128, cRange.z, 330);
        }
        
        // Object.Destroy is deferred until the end of the frame, so old rows vanish after the new
        // ones are added. Their names do not clash in lookup by index, but they share the item_
        // prefix.
        ClearChild(listTran);
        UnityEngine.GameObject prefab = UnityEngine.Resources.Load("UI/Armywar/Rank_Item") as UnityEngine.GameObject;
        RankItemInfo rankInfo;
        UnityEngine.Transform tran;
        UnityEngine.GameObject go;
        for (int i = 0; i < m_rankList.Count; ++i)
        {
            go = UnityEngine.Object.Instantiate(prefab) as UnityEngine.GameObject;
            go.name = RANK_ITEM_PREP + i;
            tran = go.transform;
            // Setting parent keeps world placement, so scale and local position are copied from
            // the prefab afterwards to match its authored layout.
            tran.parent = listTran;
            tran.localScale = prefab.transform.localScale;
            tran.localPosition = prefab.transform.localPosition;
            tran.name = go.name;
            rankInfo = (RankItemInfo)m_rankList[i];
            tran.FindChild("first").GetComponent<UILabel>().text = rankInfo.name_1;
            tran.FindChild("sub").GetComponent<UILabel>().text = rankInfo.name_2;
            tran.FindChild("count").GetComponent<UILabel>().text = rankInfo.socre.ToString();
            tran.FindChild("country").GetComponent<UISprite>().spriteName = _System.pubElemt.GetRoleCity(rankInfo.country);
            tran.FindChild("rank").GetComponent<ImageNumber>().SetNum(rankInfo.rank);
        }

        // Lets UIGrid lay out the new rows; without it they all sit at the prefab's local
        // position.
        listTran.GetComponent<UIGrid>().repositionNow = true;
    }
    #endregion    

    /// <summary>
    /// Does nothing if the named child is already open. Otherwise every child except Main_UI and
    /// instruction is removed before the named UI is loaded.
    /// </summary>
    private void CreateUI(string name)
    {
        //已经在子界面不更新
        if (this.transform.FindChild(name))
        {
            return;
        }
        ClearChild(this.transform, new string[2] { "Main_UI", "instruction" });
        UISystemManager.uiManager.GetLoadUI("Armywar", this.transform, name, false);
    }

    /// <summary>
    /// Feeds the open screen's own fields first, then stores the legion rows and redraws them in
    /// that screen's ArmyRank list. If neither screen is open, the rows are still stored but
    /// nothing is drawn.
    /// </summary>
    public void HandleGetArmyListRequest(ISFSObject result)
    {
        UnityEngine.Transform list = null;
        bool resize = false;
        UnityEngine.Transform tran;
        tran = this.transform.FindChild("Signup_UI");
        if (null != tran)
        {
            tran.GetComponent<ArmywarSignupUI>().SetDataFromSfs(result);
            list = this.transform.FindChild("Signup_UI").FindChild("ArmyRank").FindChild("List");
        }
        else if (null != (tran = this.transform.FindChild("Waring_UI")))
        {
            tran.GetComponent<ArmywarWaringUI>().SetBasicDataFromSfs(result);
            list = this.transform.FindChild("Waring_UI").FindChild("Content").FindChild("ArmyRank").FindChild("List");
            resize = true;
        }
        this.SetArmyRankList(result);
        this.UpdateRankList(list, resize);
    }
    /// <summary>
    /// Personal counterpart of HandleGetArmyListRequest, targeting the PersonalRank list with the
    /// same Signup_UI-first order.
    /// </summary>
    public void HandleGetPersonalListRequest(ISFSObject result)
    {
        UnityEngine.Transform list = null;
        bool resize = false;
        UnityEngine.Transform tran;
        tran = this.transform.FindChild("Signup_UI");
        if (null != tran)
        {
            tran.GetComponent<ArmywarSignupUI>().SetDataFromSfs(result);
            list = this.transform.FindChild("Signup_UI").FindChild("PersonalRank").FindChild("List");
        }
        else if (null != (tran = this.transform.FindChild("Waring_UI")))
        {
            this.transform.FindChild("Waring_UI").GetComponent<ArmywarWaringUI>().SetBasicDataFromSfs(result);
            list = this.transform.FindChild("Waring_UI").FindChild("Content").FindChild("PersonalRank").FindChild("List");
            resize = true;
        }
        this.SetPersonalRankList(result);
        this.UpdateRankList(list, resize);
    }
    public void HandleChoosingRequest(ISFSObject result)
    {
        // Once the state reaches finish, the Waring_UI is not refreshed. The result is requested
        // instead, and its response builds Result_UI.
        this.SetState(result);
        if (m_state == WAR_STATE.finish)
        {
            _System.netWorld.SendQuestionScenceInfo("LegionWar.getLegionWarResult", false, true);
            return;
        }
        UnityEngine.Transform tran = this.transform.FindChild("Waring_UI");
        if (null != tran)
        {
            tran.GetComponent<ArmywarWaringUI>().SetBasicDataFromSfs(result);
            tran.GetComponent<ArmywarWaringUI>().SetChooseList(result);
        }
    }
    public void HandleGetRegionWarStateRequest(ISFSObject result)
    {
        // Wipes the current screen, except Main_UI and instruction, and shows Signup_UI for states
        // signup, -1 and finish. Any other state shows Waring_UI only to enrolled players and
        // Signup_UI to the rest.
        int warState = result.GetInt("legionWarState");
        bool isInEnroll = result.GetBool("isInEnroll");
        ClearChild(this.transform, new string[2] { "Main_UI", "instruction" });
        if ((warState == (int)WAR_STATE.signup) || (warState == -1) || (warState == (int)WAR_STATE.finish))
        {
            UIManager.CreateAssestUnique("UI/Armywar/Signup_UI", string.Empty, this.transform, GameLayer.UI);
        }
        else
        {
            if (isInEnroll)
            {
                UIManager.CreateAssestUnique("UI/Armywar/Waring_UI", string.Empty, this.transform, GameLayer.UI);
            }
            else
            {
                UIManager.CreateAssestUnique("UI/Armywar/Signup_UI", string.Empty, this.transform, GameLayer.UI);
            }
        }

        //超时异步问题　当　getLegionWarState ＞　getLegionWarResult时
        if (UISystemManager.uiManager.m_haveResultTips)
        {
            _System.netWorld.SendQuestionScenceInfo("LegionWar.getLegionWarResult", false, true);
            UISystemManager.uiManager.m_haveResultTips = false;
        }
    }
    public ResultData GetResultData() { return m_resultData; }
    public void HandleGetLegionWarResult(ISFSObject result)
    {
        // A fresh object each time, so names from an earlier result never carry over. Entries with
        // rankId outside 1 to 3 are ignored, and a repeated rankId keeps the last name.
        m_resultData = new ResultData();
        m_resultData.army.rank = result.GetInt("myLegionRankId");
        m_resultData.army.score = result.GetInt("myLegionWarExploit");
        m_resultData.me.rank = result.GetInt("myRankId");
        m_resultData.me.score = result.GetInt("myWarExploit");
        ISFSArray array = result.GetSFSArray("legion");
        foreach (ISFSObject info in array)
        {
            int rank = info.GetInt("rankId");
            string name = info.GetUtfString("name");
            switch (rank)
            {
                case 1: m_resultData.army.first = name; break;
                case 2: m_resultData.army.second = name; break;
                case 3: m_resultData.army.third = name; break;
            }
        }
        array = result.GetSFSArray("personal");
        foreach (ISFSObject info in array)
        {
            int rank = info.GetInt("rankId");
            string name = info.GetUtfString("name");
            switch (rank)
            {
                case 1: m_resultData.me.first = name; break;
                case 2: m_resultData.me.second = name; break;
                case 3: m_resultData.me.third = name; break;
            }
        }
        // ArmywarResultUI reads m_resultData in its Start, so the data must be filled before this
        // call.
        UIManager.CreateAssestUnique("UI/Armywar/Result_UI", string.Empty, this.transform, GameLayer.UI);
    }


    #region 战争时的相关协议
    /// <summary>
    /// Handles the battle result request.
    /// </summary>
    /// <param name="result">Result.</param>
    public void HandleBattleResultRequest(ISFSObject result)
    {
        // Uses m_isLose from the last SetState. If not lost, a loading panel is shown and fighting
        // data is fetched; if lost, the war list is requested instead.
        if (!m_isLose)
        {
            UISystemManager.uiManager.GetLoadUI(UISystemManager.uiManager.transform, "Loading_atk", false);
            _System.netWorld.SendQuestionScenceInfo("LegionWar.getLegionWarFightingData", false, true);
        }
        else
        {
            _System.netWorld.SendQuestionScenceInfo("LegionWar.getLegionWarList", false, true);
        }
    }

    /// <summary>
    /// Handles the battle close request.
    /// </summary>
    /// <param name="result">Result.</param>
    public void HandleBattleCloseRequest(ISFSObject result)
    {
        // A losing side fetches the result immediately. Otherwise only the flag is set, and
        // HandleGetRegionWarStateRequest sends the result request when the next state response
        // arrives.
        if (m_isLose)
        {
            _System.netWorld.SendQuestionScenceInfo("LegionWar.getLegionWarResult", false, true);
        }
        else
        {
            UISystemManager.uiManager.m_haveResultTips = true;
        }
    }

    //征战战区　状态报名阶段　那添加　报名军团类型查看
    public void ViewTypeRequest(ISFSObject result)
    {

        // Each call builds a new object. Both arrays are read as plain strings, in server order.
        EnrollInfo = new WarEnrollInfo();
        EnrollInfo.legionMemberCount = result.GetInt("legionMemberCount");

        EnrollInfo.enroll = new List<string>();
        ISFSArray enroll = result.GetSFSArray("enroll");
        foreach (string e in enroll)
        {
            EnrollInfo.enroll.Add(e);
        }

        EnrollInfo.unEnroll = new List<string>();
        ISFSArray unEnroll = result.GetSFSArray("unEnroll");
        foreach (string ue in unEnroll)
        {
            EnrollInfo.unEnroll.Add(ue);
        }

        OnClickViewType();
    }

    public void OnClickViewType()
    {
        // If the ArmyTip panel is already open, it keeps its old data, because the freshly built
        // EnrollInfo is not passed to it.
        UnityEngine.Transform exist = transform.FindChild("ArmyTip");
        if (null != exist)
        {
            return;
        }
        UnityEngine.Transform tran = UISystemManager.uiManager.GetLoadUI("ArmyGroup", this.transform, "ArmyTip", false);
        if (null != tran)
        {
            HelpUIinfo helpUI = tran.GetComponent<HelpUIinfo>();
            helpUI.SetRegistrationTypeInfo(EnrollInfo);
        }
    }
    #endregion

    /// <summary>
    /// Clears the child.
    /// </summary>
    /// <param name="tran">Transform.</param>
    /// <param name="excepts">Excepts.</param>
    public static void ClearChild(UnityEngine.Transform tran, params string[] excepts)
    {
        // Removes every child of tran whose name is not in excepts. Names work as a set, so
        // duplicates are harmless and all children sharing an excepted name survive. With no
        // excepts given, every child is removed.
        List<GameObject> delList = new List<GameObject>();
        //剔除掉不想被清楚的子物体
        Dictionary<string, bool> exceptDic = new Dictionary<string, bool>();
        if (null != excepts)
        {
            for (int i = 0; i < excepts.Length; ++i)
            {
                exceptDic[excepts[i]] = true;
            }
        }

        if (null == tran)
        {
            return;
        }
        // Children are gathered first and destroyed in a second pass, so the loop walks a stable
        // child count.
        for (int i = 0; i < tran.GetChildCount(); ++i)
        {
            if (!exceptDic.ContainsKey(tran.GetChild(i).name))
            {
                delList.Add(tran.GetChild(i).gameObject);
            }
        }
        for (int i = 0; i < delList.Count; ++i)
        {
            UnityEngine.Object.Destroy(delList[i]);
        }
    }
}
