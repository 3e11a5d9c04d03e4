using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;


/// <summary>
/// 排名管理
///
/// 排行榜UI 中所有block的管理中心
/// 包含
/// 1 玩家信息
/// 2 排行榜功能 block （可刷新）
/// 3 数目增加 block
/// 4 攻打功能 block
/// </summary>
public class RankManager : MonoBehaviour
{

	/// <summary>
	/// Today's remaining number of purchasable challenge additions, loaded from leftAddCount;
	/// plus() lowers it by one and clears can_plus when it reaches zero, and querenManager reads it
	/// through rankingUI to fill its confirmation text.
	/// </summary>
	public int plus_num;	// 数量增益剩余量
	public UILabel plusnum;	// 数量增益剩余量显示器
	/// <summary>
	/// Challenge attempts currently held, shown in plusnum; plus() raises it and minus() lowers it,
	/// and can_attack follows whether it is above zero, e.g. plus_num 2 and save_plus 0 become 1
	/// and 1 after one plus() call.
	/// </summary>
	public int save_plus;
	public UILabel name;
	public UILabel ranking;
    public UILabel shengwang;
    public UILabel jianghun;
	public UILabel my_ranking;
	public UILabel my_shengwang;
	public UILabel my_jianghun;
    public UILabel lingjiang_time;
    /// <summary>
    /// Seconds until the daily reward can be claimed; time_go counts it down once per second and
    /// formats it as hh:mm:ss.
    /// </summary>
    private int reward_time;	// 距离领奖剩余时间
	public UISprite gift;	// 领奖图片
    public int plus_times;	// 最多可增加次数
    public int cost;		// 花费
	/// <summary>
	/// Last payload passed to set_info; set_taginfo and set_active_type read the per-slot ranking
	/// entries from it, so set_info must have run before any slot is selected.
	/// </summary>
	private ISFSObject save_result;
	public bool can_attack = false;	// 攻击按钮刷新
	public bool can_plus = true;	// 增加按钮刷新

	public bool have_men=false;	// 列表中是否有挑战对象

	/// <summary>
	/// Selected challenge slot, 1 to 5, or -1 before anything is selected; attack_case sends it as
	/// "post" and set_info uses it to decide whether the details panel needs refreshing.
	/// </summary>
	public int save_atk_tag=-1; // 当前选中的挑战位置

    public Transform atk_btn;
    public Transform num;
    public Transform cool_down;	// 冷却遮罩
    public UILabel cool_down_label;	// 冷却显示label
    public UILabel activity_change_label;	// 活动结束
	public UILabel activity_overtime;	// 活动倒计时
    /// <summary>
    /// Seconds left on the challenge cooldown; cooldown_go decrements it each second and
    /// get_cooldowncost prices skipping it from this value.
    /// </summary>
    private int cooldown_time;	// 剩余冷却时间
    /// <summary>
    /// Seconds left in the chest activity; any value above zero switches the list to the activity
    /// layout, and activity_go decrements it each second.
    /// </summary>
    private int activity_time;	// 活动倒计时

    // 挑战之后的小土豆 【击败挑战目标】- 持续挑战目标 - 挑战XX赢取奖励的三个土豆
    public Transform window;	// 挑战之后的小土豆
    public Transform window2;	// 提示窗口
    public UITexture gift_warmming;	// 领奖提示 后面发光图，当可领取的时候发亮提示

    private int conwin = 0;		// 当前连胜次数（挑战目标的）
    [SerializeField]
    private UILabel max_conwin; // 历史最高连胜
    [SerializeField]
    public UISprite conwin_reward;
    [SerializeField]
    private UILabel conwin_rewardcount;
    [SerializeField]
    private UISprite ge;// 个位数显示器
    [SerializeField]
    private UISprite shi;// 十位数显示器
    [SerializeField]
    private UISprite bai;// 百位数显示器
    [SerializeField]
    private Transform Common_Rank;	// 常规排行榜 Tran
    [SerializeField]
    private Transform active_Rank;	// 活动排行榜 Tran

    // 挑战对象的id，宝箱的名字，奖励，倒计时，颜色
    public int[] ids = new int[6];
    /// <summary>
    /// Per-slot chest name and reward text, indexed by slot minus one and filled by Set_box;
    /// set_active_type and set_window read from it.
    /// </summary>
    public chest_reward[] chest_r = new chest_reward[5];
    private int[] box_time_count = new int[5];
    private string[] box_color = new string[5];
    /// <summary>
    /// Name of the child panel currently open ("Top_UI" or "recordscense"), or empty while the
    /// challenge list is showing.
    /// </summary>
    private string change_p = string.Empty;
    /// <summary>
    /// Guide arrow state for SetWeakGuide: 0 once the arrow points at the attack button, -1
    /// otherwise, so SetArrow is not repeated on every poll.
    /// </summary>
    private int setps = -1;
    /// <summary>
    /// Static, so it outlives this component; attack_case sets it and case_id ignores refreshes
    /// while it is set.
    /// </summary>
    public static bool going_to_atk = false;

    #region 初始化
    public void Awake()
    {
        // Reset on every new panel instance because the static flag would otherwise keep blocking
        // case_id after a previous attack.
        going_to_atk = false;
    }

    /// <summary>
    /// 增加挑战次数
    /// </summary>
    public void plus()
    {
        // plus() does not check plus_num itself; it only clears can_plus once the count reaches
        // zero.
        plus_num--;
        save_plus++;
        plusnum.text = save_plus.ToString();
        if (save_plus > 0)
        {
            can_attack = true;
        }
        if (plus_num == 0)
        {
            can_plus = false;
        }
    }

    /// <summary>
    /// 减少挑战次数
    /// </summary>
    public void minus()
    {
        // Like plus(), no lower bound is checked here; can_attack is only cleared when the count
        // lands exactly on zero.
        save_plus--;
        if (save_plus == 0)
        {
            can_attack = false;
        }
        plusnum.text = save_plus.ToString();
    }

    /// <summary>
    ///  收到主信息调用
    ///  设置挑战相关信息
    /// </summary>
    /// <param name="result"></param>
    public void set_info(ISFSObject result)
    {
        // Built fresh on each call and swapped into ids at the end, so slots missing from this
        // payload read as 0.
        int[] ids_ = new int[6];
        int uid = _System.gamedate.GetMainDate().userId;
        ids_[0] = uid;
        save_result = result;

        my_ranking.text = MutliLanguage.GetText("challenge_label_my_rank", result.GetInt("myRank").ToString());	// 排名
        // Reloading these counters overwrites any local changes made by plus() and minus().
        save_plus = result.GetInt("challengeTimes");	// 可增加挑战次数
        plusnum.text = save_plus.ToString();
        plus_num = result.GetInt("leftAddCount");		// 今日剩余可增加次数
        cooldown_time = result.GetInt("challengeColdDown");	// 挑战冷却
        this.conwin = result.GetInt("currentKeepWin");		// 当前连胜（挑战目标）
        set_conwin_num(this.conwin);
        max_conwin.text = MutliLanguage.GetText("challenge_text_continue_success", result.GetInt("maxKeepWin").ToString());

        int win_count = result.GetInt("keepWinRewardCount");
        // The reward icon is only switched to the claimable sprite here; set_con_reward handles
        // the reset to the empty state.
        if (win_count > 0)
        {
            conwin_reward.spriteName = "icon_gift0";
            conwin_rewardcount.text = "X" + result.GetInt("keepWinRewardCount");
        }
        else
        {
            conwin_rewardcount.text = string.Empty;
        }
        // The key is optional; a tip showing the bonus count appears only when it is present and
        // positive.
        if (result.ContainsKey("challengeCountAdd"))
        {
            int increase = result.GetInt("challengeCountAdd");
            if (increase > 0)
            {
                Transform ui_tran = UISystemManager.uiManager.transform;
                ShowTip t = ui_tran.GetComponent<ShowTip>();
                string mes = MutliLanguage.GetText("challenge_text_activity_open_reward", "[00aeef]" + increase);
                t.InitTip(mes, ui_tran, eShowTipType.one, 35);
            }
        }

        // Starting the cooldown display goes through set_cooldown_time, which avoids a second
        // countdown when one is already running.
        if (cooldown_time > 0)
        {
            UISystemManager.uiManager.set_enable(cool_down, true);
            set_cooldown_time();
        }
        else
        {
            UISystemManager.uiManager.set_enable(cool_down, false);
        }

        // 用于存活动开始时间，0是没有活动正在进行中，大于0则为活动时间
        activity_time = result.GetInt("challengeChestActTime");
        // Zero or below shows the normal rank panel; above zero shows the activity panel, starts
        // its countdown and fills its reward row from challengeReward.
        if (activity_time <= 0)
        {
            Common_Rank.gameObject.SetActiveRecursively(true);
            active_Rank.gameObject.SetActiveRecursively(false);
        }
        else
        {
            Common_Rank.gameObject.SetActiveRecursively(false);
            active_Rank.gameObject.SetActiveRecursively(true);
            Set_activity_time();
            ISFSObject activate_list = result.GetSFSObject("challengeReward");	// 活动宝箱奖励
            Set_activeRank(activate_list);
        }

        if (plus_num == 0) 
            can_plus = false;

        // 每日领奖信息
        ISFSObject myreward = result.GetSFSObject("myReward");
        my_shengwang.text = myreward.GetInt("reputation").ToString();
        my_jianghun.text = myreward.GetInt("jianghun").ToString();
        // False means the reward is not yet claimable: the icon shows the waiting sprite and the
        // countdown starts from leftTime, but only when the label is empty so a repeat call does
        // not stack a second time_go; a running countdown simply picks up the new reward_time.
        bool state = result.GetBool("dailyReward");	// 领取状态
        if (!state)	// 不可领取
        {
            gift.spriteName = "icon_gift1";
            reward_time = result.GetInt("leftTime");	// 可领取剩余倒计时
            if (lingjiang_time.text == string.Empty)
            {
                StartCoroutine(time_go());
            }
        }
        else	// 可领取
        {
            gift.spriteName = "icon_gift0";
            // The glow behind the gift is lit only outside the activity, while the bottom "can"
            // sprite is shown in both cases.
            if (activity_time <= 0)
            {
                gift_warmming.enabled = true;
            }
            (gift.transform.parent.FindChild("can").GetComponent<UISprite>()).enabled = true; // 底部领取图片
        }

        ///////////////列表处理开始///////////////////////
        // 挑战列表处理
        ISFSObject rank_list = result.GetSFSObject("ranking");	// 挑战列表
        Transform list = transform.FindChild("list");

        bool changeman = false;
        // Slots are keyed "1" to "5" in the ranking object; a missing key leaves that slot's
        // collider and labels as they were.
        for (int i = 1; i < 6; i++)
        {
            Transform top = list.FindChild("top" + i.ToString());
            if (rank_list.GetSFSObject(i.ToString()) == null)	// 没人
            {
                continue;
            }

            have_men = true;
            (top.GetComponent<BoxCollider>()).enabled = true;	// 显示
            ISFSObject man_info = rank_list.GetSFSObject(i.ToString());	// 第i个挑战者信息

            UISprite head = (top.FindChild("head").FindChild("head").GetComponent<UISprite>());
            // The head id arrives as a string and is converted to an int before mapping it to a
            // sprite name.
            head.spriteName = _System.pubElemt.GetHeadName(System.Convert.ToInt32(man_info.GetUtfString("userHead")));	// 头像
            head.enabled = true;

            // During the activity each slot shows a chest instead of a rank number; otherwise the
            // rank is drawn with digit sprites.
            if (activity_time > 0)
            {
                top.FindChild("rank").gameObject.SetActiveRecursively(false);
                activity_change_label.text = MutliLanguage.GetText("challenge_text_baoxiang");
                Set_box(top, man_info, i);	// 设置宝箱的名字，颜色，倒计时
            }
            else
            {
                Transform ran = top.FindChild("rank");
                int ran_num = man_info.GetInt("rankId");
                // Clamped because set_ranknum has only five digit sprites, num1 to num5.
                if (ran_num > 99999)
                {
                    ran_num = 99999;
                }
                set_ranknum(ran, ran_num, -166.1f);
            }

            // 大于0说明【击败挑战目标】成功 持续挑战目标
            Transform keep_win = top.FindChild("conwin");
            int win = man_info.GetInt("keepWin");
            // The keep-win badge is only switched on here, never off, when the count is zero.
            if (win > 0)
            {
                (keep_win.FindChild("Label")).GetComponent<UILabel>().text = MutliLanguage.GetText("challenge_text_target_keep_win", win.ToString());
                UISystemManager.uiManager.set_enable(keep_win, true, true);
            }
            // 当前挑战的等级
            (top.FindChild("level")).GetComponent<UILabel>().text = "Lv" + man_info.GetInt("userLevel").ToString();
            // 挑战对象的名字
            UILabel label = (top.FindChild("name")).GetComponent<UILabel>();
            string name = man_info.GetUtfString("userName");
            // Names longer than six characters are cut to their first six.
            if (name.Length > 6)
                name = name.Substring(0, 6);
            // The label holds an eight-character color prefix followed by the name, so
            // Substring(8) recovers the shown name; if the currently selected slot now holds
            // someone else, the details panel is refreshed after the loop. An empty label, as on
            // first fill, is skipped.
            if (label.text != string.Empty && label.text.Substring(8) != name)
            {
                if (save_atk_tag == i)
                {
                    changeman = true;
                }
            }
            label.text = "[C4730A]" + name;
            (label).enabled = true;
            int id = man_info.GetInt("userId");
            ids_[i] = id;
        }

        ids = ids_;

        // The top1 collider is enabled only when slot 1 had an entry, so on first load slot 1
        // becomes the default selection.
        BoxCollider collider = (list.FindChild("top1")).GetComponent<BoxCollider>(); // 1号挑战位置
        if (collider.enabled)
        {
            if (save_atk_tag == -1) // 未初始化
            {
                set_taginfo(1); // 初始化为1号位挑战对象
            }
        }

        // Refreshes the details for the selected slot because its occupant changed in this
        // payload.
        if (changeman)
        {
            set_taginfo(save_atk_tag);
        }
        ///////////////列表处理结束///////////////////////
    }

    /// <summary>
    /// Fills icon and reward cells left to right, skipping zero amounts so the shown rewards stay
    /// packed: reputation 0, gold 100 and jianghun 5 put gold in cell 0 and jianghun in cell 1.
    /// Cells past the last one used keep whatever they held before.
    /// </summary>
    private void Set_activeRank(ISFSObject result)
    {
        int i = 0;
        Transform reward = active_Rank.FindChild("reward_item");
        UISprite cell;

        int num = result.GetInt("reputation");	// 声望数量
        if (num > 0)
        {
            cell = (reward.FindChild("icon" + i)).GetComponent<UISprite>();
            cell.spriteName = "icon_reputation";
            cell.enabled = true;
            (reward.FindChild("reward" + i)).GetComponent<UILabel>().text = num.ToString();
            i++;
        }
        num = result.GetInt("gold");	// 金币数量
        if (num > 0)
        {
            cell = (reward.FindChild("icon" + i)).GetComponent<UISprite>();
            cell.spriteName = "icon_gold";
            cell.enabled = true;
            (reward.FindChild("reward" + i)).GetComponent<UILabel>().text = num.ToString();
            i++;
        }
        num = result.GetInt("assets");	// 资产数量
        if (num > 0)
        {
            cell = (reward.FindChild("icon" + i)).GetComponent<UISprite>();
            cell.spriteName = "icon_assets";
            cell.enabled = true;
            (reward.FindChild("reward" + i)).GetComponent<UILabel>().text = num.ToString();
            i++;
        }
        num = result.GetInt("jianghun");	// 将魂数量
        if (num > 0)
        {
            cell = (reward.FindChild("icon" + i)).GetComponent<UISprite>();
            cell.spriteName = "icon_jianghun";
            cell.enabled = true;
            (reward.FindChild("reward" + i)).GetComponent<UILabel>().text = num.ToString();
        }
    }
	
	/// <summary>
	/// 设置连胜显示
	/// </summary>
	private void set_conwin_num(int num)
	{
		// 小于9（个位数） 小于99（十位数） 大于100 （百位处理）
		if(num>99){
			// Example: 123 gives ge "n3", shi "n2" and bai "n1"; the hundreds sprite takes num/100
			// as a whole.
			ge.spriteName="n"+num%10;
			shi.spriteName="n"+num/10%10;
			bai.spriteName="n"+num/100;
			ge.enabled=true;
			shi.enabled=true;
			bai.enabled=true;
		}
		else if(num>9){
			ge.spriteName="n"+num%10;
			shi.spriteName="n"+num/10;
			ge.enabled=true;
			shi.enabled=true;
			bai.enabled=false;
		}else{
			// Single digits hide the tens and hundreds sprites so only the units sprite shows.
			ge.spriteName="n"+num;
			ge.enabled=true;
			shi.enabled=false;
			bai.enabled=false;
		}
	}

	/// <summary>
	/// 设置挑战冷却时间
	/// </summary>
	private void set_cooldown_time()
	{
		UISystemManager.uiManager.set_enable(cool_down,true);
		// An empty label is the sign that no cooldown_go is running, since cooldown_go clears the
		// label when it finishes.
		if(cool_down_label.text==string.Empty)
		{
			StartCoroutine(cooldown_go());
		}
	}
	/// <summary>
	/// 接受信息后的倒计时显示
	/// </summary>
	/// <returns></returns>
	private IEnumerator cooldown_go(){
		// Each tick starts a fresh coroutine instead of looping, and the chain ends when the count
		// drops below 1, clearing the label and hiding the mask; 90 seconds shows as "01:30".
		if(cooldown_time<1){
			cool_down_label.text=string.Empty;
			UISystemManager.uiManager.set_enable(cool_down,false);
			yield break;
		}
		
		cool_down_label.text=int_to_time(cooldown_time);
		
		yield return new WaitForSeconds(1.0f);
		cooldown_time--;
		StartCoroutine(cooldown_go());
	}

    private void Set_activity_time()
    {
        // A non-empty label means a countdown already runs; it is started by name so it can be
        // addressed by name.
        if (activity_overtime.text != string.Empty) return;
        StartCoroutine("activity_go");
    }

    private IEnumerator activity_go()
    {
        // The chain ends only once the count goes below zero, so "00:00" is shown for one second
        // first; while the attack loading panel exists the end tip and the User.mainData request
        // are skipped.
        if (activity_time < 0)
        {
            if (UISystemManager.uiManager.transform.FindChild("Loading_atk") != null)
                yield break;
            Transform ui_tran = UISystemManager.uiManager.transform;
            ShowTip t = ui_tran.GetComponent<ShowTip>();
            string mes = MutliLanguage.GetText("challenge_text_activity_end_hint", "[00CC00]");
            t.InitTip(mes, ui_tran, eShowTipType.one, 30);
            _System.netWorld.SendQuestionScenceInfo("User.mainData");
            yield break;
        }
        // Each tick writes the localized prefix plus mm:ss, then waits one second before
        // decrementing and restarting itself.
        activity_overtime.text = MutliLanguage.GetText("challenge_text_activity_time_count_down") + int_to_time(activity_time);
        yield return new WaitForSeconds(1.0f);
        activity_time--;
        StartCoroutine("activity_go");
    }

    /// <summary>
    /// 活动排行榜设置宝箱
    /// </summary>
    /// <param name="tran">各个挑战位置的tran</param>
    /// <param name="man"></param>
    /// <param name="num"></param>
    private void Set_box(Transform tran, ISFSObject man, int num)
    {
        UISprite box = (tran.FindChild("box").FindChild("box")).GetComponent<UISprite>();
        UILabel name = (tran.FindChild("box_name")).GetComponent<UILabel>();
        UILabel time = (tran.FindChild("box_time")).GetComponent<UILabel>();
        // chestQuality picks the box sprite and quality name, chestType picks the treasure kind,
        // chestColdDown is the countdown in seconds and rewardValue is the amount.
        int type = man.GetInt("chestQuality");
        int type2 = man.GetInt("chestType");
        int countdown = man.GetInt("chestColdDown");
        int reward_amount = man.GetInt("rewardValue");
        string color = string.Empty;
        string num1 = "0";
        string name2 = string.Empty;
        // Quality 1 to 4 maps to sprite suffix 0 to 3; any other value keeps suffix "0" and an
        // empty quality name.
        switch (type)
        {
            case 1: num1 = "0";
                name2 = MutliLanguage.GetText("challenge_text_baoxiang_color_1");
                break;
            case 2: num1 = "1";
                name2 = MutliLanguage.GetText("challenge_text_baoxiang_color_2");
                break;
            case 3: num1 = "2";
                name2 = MutliLanguage.GetText("challenge_text_baoxiang_color_3");
                break;
            case 4: num1 = "3";
                name2 = MutliLanguage.GetText("challenge_text_baoxiang_color_4");
                break;
        }
        // The quality color string prefixes the box labels and is stored per slot so chest_time
        // can recognize quality 4 later.
        color = _System.pubElemt.GetQuali_Color(type);	// 获取品质颜色
        box.spriteName = "treasure_box" + num1;
        box.enabled = true;

        string precious = string.Empty;	// 宝物类型
        switch (type2)
        {
            case 1: precious = MutliLanguage.GetText("comm_money_gold");
                break;
            case 2: precious = MutliLanguage.GetText("comm_money_reputation");
                break;
            case 3: precious = MutliLanguage.GetText("comm_money_assets");
                break;
            case 4: precious = MutliLanguage.GetText("comm_money_jianghun");
                break;
        }
        name.text = color + precious;
        chest_reward r;
        r = new chest_reward();
        // LanguageNomalType selects the joined format without spaces; the other format adds spaces
        // and an " x", e.g. a reward of 50 gold reads color+gold+"50" or color+gold+" x50".
        if (_System.LanguageNomalType)
        {
            r.name = color + name2 + precious + MutliLanguage.GetText("challenge_text_baoxiang");
            r.reward = color + precious + reward_amount;
        }
        else
        {
            r.name = color + name2 + " " + precious + " " + MutliLanguage.GetText("challenge_text_baoxiang");
            r.reward = color + precious + " x" + reward_amount;
        }
        // num is the 1-based slot, so entries land at 0 to 4.
        chest_r[num - 1] = r;
        box_color[num - 1] = color;
        box_time_count[num - 1] = countdown;	// 宝箱的倒计时
        if (countdown > 0)
        {
            // A countdown is started only when the label is empty or shows "--:--", so calling
            // set_info again just updates box_time_count, which the running coroutine reads on its
            // next tick.
            if (time.text == string.Empty || time.text.Contains("--"))	// 初始化
            {
            	StartCoroutine(chest_time(time, num - 1));
            }
        }
        else
        {
            time.text = color + "--:--";
        }
    }

    /// <summary>
    /// 宝箱 倒数计时
    /// 自减
    ///    当倒数为0的时候调用Challenge.getChallengeRanking实现挑战人位置变动
    /// </summary>
    /// <param name="tx"></param>
    /// <param name="num"></param>
    /// <returns></returns>
    private IEnumerator chest_time(UILabel tx, int num)
    {
        // At zero the ranking is requested again; quality-4 chests stop here, while other
        // qualities keep showing "00:00" and repeat the request each second until new data raises
        // the count.
        if (box_time_count[num] <= 0)
        {
            _System.netWorld.SendQuestionScenceInfo("Challenge.getChallengeRanking");

            if (box_color[num] == _System.pubElemt.GetQuali_Color(4))
                yield break;

        }

        tx.text = box_color[num] + int_to_time(box_time_count[num]);
        yield return new WaitForSeconds(1.0f);
        if (box_time_count[num] > 0)
            box_time_count[num] = box_time_count[num] -= 1;
        StartCoroutine(chest_time(tx, num));
    }
    #endregion

    #region 挑战列表设置
    /// <summary>
	/// 获取数值的位数
	/// </summary>
	/// <returns>The num int.</returns>
	/// <param name="num">Number.</param>
	private int get_num_int(int num){
		// Counts decimal digits by repeated division, e.g. 1234 gives 4; zero and negative numbers
		// give 0.
		int i=0;
		while(num>0){
			i++;
			num/=10;
		}
		return i;
	}
	/// <summary>
	/// 设置排名
	/// </summary>
	/// <param name="tran">Tran.</param>
	/// <param name="num">排名</param> 
	/// <param name="x_p">第一个锚点，X轴位置</param>
	/// note:数字scale=10
	public void set_ranknum(Transform tran, int num, float x_p)
	{
		// Ranks below 4 show the trophy sprite top1 to top3 and set num to 0 so every digit sprite
		// is hidden; other ranks hide the trophy.
		if (num < 4) // 设置奖杯
		{
		    set_top(tran.parent, num);
			num = 0;
		}
		else
		{
			set_top(tran.parent, 0);
		}

		int digit = 0;	// 整除
		int mod = 0;	// 取余
		int index = 5;	// 剩余未使用的数字位置
		int digit_1 = get_num_int(num);	// 数值位数
		int num_2 = 5;	// 当前数字图片位置
        // Digits are written from num5 leftwards: 457 sets num5 to "num7", num4 to "num5" and num3
        // to "num4", and the loop below hides num2 and num1.
        while (num > 0)
        {
            digit = num / 10;
            mod = num % 10;	// 得到个位数
            UISprite sprite = (tran.FindChild("num" + num_2.ToString())).GetComponent<UISprite>();
            sprite.spriteName = "num" + mod.ToString();
            sprite.enabled = true;
            num = digit;
            index--;
            num_2--;
        }
		for (; index > 0; index--)
        {
            UISprite sprite = (tran.FindChild("num" + index.ToString())).GetComponent<UISprite>();
            (sprite).enabled = false;	// 多余位置消失
        }
        Vector3 pos = tran.localPosition;
        // The group shifts left by 10 per unused digit position, so 457 (three digits) sits at x_p
        // minus 20 and a trophy rank (zero digits) at x_p minus 50.
        tran.localPosition = new Vector3(x_p - 10 * (5 - digit_1), pos.y, pos.z);
		
	}
	
	/// <summary>
	/// 位置显示
	/// </summary>
	/// <param name="tran"></param>
	/// <param name="num"></param>
	private void set_top(Transform tran, int num)
    {
        UISprite sprite = (tran.FindChild("top")).GetComponent<UISprite>();
        // Zero or negative values hide the trophy sprite.
        if (num > 0)
        {
            sprite.spriteName = "top" + num.ToString();
            (sprite).enabled = true;
        }
        else
        {
            (sprite).enabled = false;
        }
    }
	
	/// <summary>
	/// 设置挑战的信息
	/// 
	/// 排名 奖励 名字
	/// </summary>
	/// <param name="type">1-5对应挑战位置</param>
	public void set_taginfo(int type)
	{
        // Requires save_result to hold an entry for this slot, including its reward object.
        ISFSObject man2 = save_result.GetSFSObject("ranking").GetSFSObject(type.ToString()).GetSFSObject("reward");
        ranking.text = save_result.GetSFSObject("ranking").GetSFSObject(type.ToString()).GetInt("rankId").ToString();	// 排名
        shengwang.text = man2.GetInt("reputation").ToString();	// 声望
        jianghun.text = man2.GetInt("jianghun").ToString();	// 将魂
        name.text = "[C4730A]" + save_result.GetSFSObject("ranking").GetSFSObject(type.ToString()).GetUtfString("userName");

        // choose_tag runs before save_atk_tag changes, and set_active_type uses chest_r entries
        // that Set_box must already have filled.
        choose_tag(type);
        save_atk_tag = type;
        set_active_type(type);

        // Stopping by name first restarts the selection animation instead of running two at once.
        StopCoroutine("set_mo");
        StartCoroutine("set_mo");
	}


	/// <summary>
	/// 设置活动排名信息
	/// </summary>
	/// <param name="type"></param>
	private void set_active_type(int type)
	{
		// Outside the activity the activity panel is hidden, so nothing is updated here.
		if (activity_time > 0)
        {
            UILabel name2 = (active_Rank.FindChild("name_info")).GetComponent<UILabel>();
            name2.text = "[C4730A]" + save_result.GetSFSObject("ranking").GetSFSObject(type.ToString()).GetUtfString("userName");

            UILabel name = (active_Rank.FindChild("name")).GetComponent<UILabel>();
            UILabel reward = (active_Rank.FindChild("reward")).GetComponent<UILabel>();

            name.text = chest_r[type - 1].name;
            reward.text = chest_r[type - 1].reward;
        }
	}

	/// <summary>
	/// 点击就会弹出相应挑战人的宝箱提示
	/// </summary>
	/// <param name="type"></param>
    private void set_window(int type)
    {
        if (activity_time > 0)
        {
            UILabel name = (window.FindChild("name")).GetComponent<UILabel>();
            UILabel reward = (window.FindChild("reward")).GetComponent<UILabel>();
            UILabel time_text = (window.FindChild("level_time")).GetComponent<UILabel>();
            Transform list = transform.FindChild("list");
            Transform top = list.FindChild("top" + type.ToString());

            // Copies the slot's countdown text once; the window does not follow later ticks.
            time_text.text = (top.FindChild("box_time")).GetComponent<UILabel>().text;
            name.text = chest_r[type - 1].name;
            reward.text = chest_r[type - 1].reward;

            StopCoroutine("show_window");
            StartCoroutine("show_window");
        }
    }

	/// <summary>
	/// The chest window stays visible for two seconds; set_window restarts this by name, so a
	/// second click resets the timer.
	/// </summary>
	private IEnumerator show_window()
    {
        UISystemManager.uiManager.set_enable(window, true);
        yield return new WaitForSeconds(2.0f);
        UISystemManager.uiManager.set_enable(window, false);
    }

    private void Set_windows()
    {
        // The hint window appears only while no child panel is open.
        if (change_p == string.Empty)
        {
            StopCoroutine("show_window2");
            StartCoroutine("show_window2");
        }
    }

    private IEnumerator show_window2()
    {
        Debug.Log("in");
        UISystemManager.uiManager.set_enable(window2, true, true);
        yield return new WaitForSeconds(3.0f);
        UISystemManager.uiManager.set_enable(window2, false, true);
    }

    /// <summary>
    /// A zero or negative count clears the number and sets the waiting gift sprite; a positive
    /// count only updates the number.
    /// </summary>
    public void set_con_reward(int count)
    {
        if (count > 0)
        {
            conwin_rewardcount.text = "X" + count;
        }
        else
        {
            conwin_rewardcount.text = string.Empty;
            conwin_reward.spriteName = "icon_gift1";
        }
    }



    /// <summary>
    /// 挑战选中特效
    /// </summary>
    /// <returns>The mo.</returns>
    private IEnumerator set_mo()
    {
        // If the button sits at scale 1 it jumps to 5 and becomes transparent; every 0.05 seconds
        // scale drops by 1 and alpha rises by 0.25, so 5, 4, 3, 2, 1 reaches full opacity at scale
        // 1. A restart mid-animation continues from the current scale.
        UISprite sprite = (atk_btn.FindChild("Background")).GetComponent<UISprite>();
        if (atk_btn.localScale == new Vector3(1, 1, 1))
        {
            atk_btn.localScale = new Vector3(5, 5, 5);
            sprite.color = new Color(1, 1, 1, 0);
        }

        yield return new WaitForSeconds(0.05f);
        Vector3 pos = atk_btn.localScale;
        // The -= updates pos too, so the check below tests the new scale.
        atk_btn.localScale = new Vector3(pos.x -= 1, pos.y -= 1, pos.z -= 1);
        sprite.color = new Color(1, 1, 1, sprite.color.a + 0.25f);

        if (pos.x > 1)
        {
            StartCoroutine("set_mo");
        }
    }

    /// <summary>
    /// 切换排名选中图片
    /// </summary>
    /// <param name="type"></param>
    private void choose_tag(int type)
    {
        // 挑战列表
        Transform tlist = transform.FindChild("list");
        // All five markers are hidden and then only the chosen slot's marker is shown; type must
        // be 1 to 5.
        UISprite top1tag = (tlist.FindChild("top1").FindChild("xuanzhong")).GetComponent<UISprite>();
        UISprite top2tag = (tlist.FindChild("top2").FindChild("xuanzhong")).GetComponent<UISprite>();
        UISprite top3tag = (tlist.FindChild("top3").FindChild("xuanzhong")).GetComponent<UISprite>();
        UISprite top4tag = (tlist.FindChild("top4").FindChild("xuanzhong")).GetComponent<UISprite>();
        UISprite top5tag = (tlist.FindChild("top5").FindChild("xuanzhong")).GetComponent<UISprite>();

        top2tag.enabled = false;
        top3tag.enabled = false;
        top4tag.enabled = false;
        top5tag.enabled = false;

        top1tag.enabled = false;
        (tlist.FindChild("top" + type.ToString()).FindChild("xuanzhong")).GetComponent<UISprite>().enabled = true;
        // The attack flag is restored from the displayed attempt count, not from save_plus.
        if (plusnum.text != "0") can_attack = true;
    }
    #endregion

	
	#region 每日奖励返回及时间
	/// <summary>
	/// 领取奖励回调
	/// </summary>
	/// <param name="result"></param>
	public void reset_reward(ISFSObject result)
	{
 		// After claiming, the gift returns to the waiting sprite and a new countdown starts from
 		// the server's leftTime.
 		gift.spriteName = "icon_gift1";
		(gift.transform.parent.FindChild("can").GetComponent<UISprite>()).enabled = false;
 		reward_time = result.GetInt("leftTime");
 		StartCoroutine(time_go());
	}
	
	/// <summary>
	/// Without hours, 125 seconds gives "02:05"; with hours, 3725 gives "01:02:05". Minutes are not
	/// capped, so 6000 seconds without hours gives "100:00".
	/// </summary>
	private string int_to_time(int time,bool hours=false)
	{
		string time_s=string.Empty;
		int temp  =0;
		int temp2 = 0;
		if(!hours)
		{
			temp= time/60;
			time_s += temp.ToString("D2");
			temp= time-60*temp;
			time_s += ":"+temp.ToString("D2");	
		}else
		{
			temp= time/3600;
			time_s= temp.ToString("D2");
			temp2= time-3600*temp;
			temp= temp2/60;
			time_s += ":" + temp.ToString("D2");
			temp = temp2 - 60 * temp;
			time_s += ":" + temp.ToString("D2");
		}

		return time_s;
	}
	
 	/// <summary>
	/// 领取时间倒计时
	/// </summary>
	/// <returns></returns>
	public System.Collections.IEnumerator time_go()
	{	
        // Once the count drops below 1 the gift switches to the claimable sprite, and the
        // spriteName check below then ends the chain.
        string left_time=int_to_time(reward_time,true);
		lingjiang_time.text=left_time;

		if(reward_time<1)
		{
            gift.spriteName = "icon_gift0";
			(gift.transform.parent.FindChild("can")).GetComponent<UISprite>().enabled = true;
		}
		yield return new WaitForSeconds(1);
		if (reward_time > 0 && gift.spriteName == "icon_gift1")
        {
			reward_time--;
			StartCoroutine(time_go());
		}
	}
     #endregion

	#region 按钮点击事件
	/// <summary>
	/// 设置排行榜
	/// </summary>
	/// <param name="result"></param>
	public void Set_top20(ISFSObject result)
	{
		// Passes the data to the topManager on the Top_UI child, which exists only after click_top
		// has loaded it.
		transform.FindChild("Top_UI").GetComponent<topManager>().set_info(result);
	}
	public void set_record(ISFSObject result)
	{
		transform.FindChild("recordscense").GetComponent<recordManager>().set_info(result);
	}
/// <summary>
/// 关闭已打开的子面板，返回挑战列表
/// </summary>
	public void click_rank()
	{
		// Destroys whichever child panel is open and returns to the challenge list; nothing
		// happens when none is open.
		if(change_p==string.Empty){
			return;
		}
		Destroy((transform.FindChild(change_p)).gameObject);
		change_p=string.Empty;
	}
	/// <summary>
	/// 打开排行榜面板 Top_UI
	/// </summary>
	public void click_top()
	{
		// Reopening the same panel does nothing; an open record panel is destroyed first so at
		// most one child panel exists.
		if(change_p=="Top_UI"){
			return;
		}
		if(change_p=="recordscense"){
			Destroy((transform.FindChild("recordscense")).gameObject);
		}
		UISystemManager.uiManager.GetLoadUI("_Ranking",transform,"Top_UI");
		change_p="Top_UI";
		// Turns the network loading state on after the panel is requested.
		_System.netWorld.SetLoading(true);
	}



    public void click_record()
    {
        // Mirror of click_top for the record panel, destroying an open Top_UI first.
        if (change_p == "recordscense")
        {
            return;
        }
        if (change_p == "Top_UI")
        {
            Destroy((transform.FindChild("Top_UI")).gameObject);
        }
        UISystemManager.uiManager.GetLoadUI("_Ranking", transform, "recordscense");
        change_p = "recordscense";
        _System.netWorld.SetLoading(true);
    }
    #endregion
    /// <summary>
    /// 排行榜列表刷新
    /// 列表中有对象变动时重新请求排行信息
    /// </summary>
    /// <param name="result"></param>
    public void case_id(ISFSObject result)
    {
        // Refreshes are ignored while an attack is starting or a battle is running.
        if (going_to_atk || BattlerUI.inbattle)
        {
            return;
        }

        // Each refreshed id is compared with every entry in ids; each match sends its own ranking
        // request, and since ids[0] is the player's own id a refresh naming the player also
        // triggers one.
        int[] new_ids = result.GetIntArray("challengeRefreshId");

        int news = new_ids.Length;
        int olds = ids.Length;
        for (int i = 0; i < news; i++)
        {
            int new_p = new_ids[i];
            for (int j = 0; j < olds; j++)
            {
                if (new_p == ids[j])
                {
                    _System.netWorld.SendQuestionScenceInfo("Challenge.getChallengeRanking");
                }
            }
        }
    }

    public void money_case()
    {
        // The cancel request is sent before the ranking request, in that order.
        _System.netWorld.SendQuestionScenceInfo("Challenge.cancelColdDown");
        _System.netWorld.SendQuestionScenceInfo("Challenge.getChallengeRanking");
    }

    public void attack_case()
    {
        // Gold must cover the current cooldown price; with no cooldown the price is 0.
        int money = (int)_System.gamedate.GetMainDate().gold;
        if (money < get_cooldowncost())
        {
            UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("comm_gold_not_enought"), 2);
            return;
        }

        UIManager ui = UISystemManager.uiManager;
        // jump_ui records where to return, and the Loading_atk panel loaded here is the one
        // activity_go checks for.
        ui.jump_ui = "ranking";
        ui.GetLoadUI(ui.transform, "Loading_atk");
        ISFSObject result = new SFSObject();
        result.PutInt("post", save_atk_tag);
        // Set before the request is sent so case_id ignores refreshes during the transition to
        // battle.
        going_to_atk = true;
        _System.netWorld.SetLoading(true, true);
        _System.netWorld.Sendqestion("Challenge.challenge", result, false);
    }
	
	
	/// <summary>
	/// Gets the cooldowncost.
	/// </summary>
	/// <returns>The cooldowncost.</returns>
	public int get_cooldowncost(){
		// Tiered price by remaining seconds: 200 costs 15, 61 costs 5, 60 costs 2 and 0 costs 0.
		int cost=0;
		if(cooldown_time>240){
			cost=20;
		}else if(cooldown_time>180){
			cost=15;
		}else if(cooldown_time>120){
			cost=10;
		}else if(cooldown_time>60){
			cost=5;
		}else if(cooldown_time>0){
			cost=2;
		}
		
		return cost;
	}
    private void Start()
    {
        StartCoroutine(SetWeakGuide());
    }

    /// <summary>
    /// 新手指引：指向挑战按钮
    /// </summary>
    /// <returns></returns>
    private IEnumerator SetWeakGuide()
    {
        // Runs only during the weak guide for a new player, polling every 0.1 seconds.
        if (WeakGuide.isWeakGuide == false || GameDate.isNewPlay == false) yield break;
        yield return new WaitForSeconds(0.1f);

        Transform weak_ = UISystemManager.uiManager.transform.FindChild("WeakGuide");
        WeakGuide w = weak_.GetComponent<WeakGuide>();

        eWeakGuideType weakType = WeakGuide.weakType;
        switch (weakType)
        {
            case eWeakGuideType.eWeak_3:
                // With a child panel open the arrow is hidden and setps reset so it is placed
                // again once the list returns.
                if (change_p != string.Empty)
                { 
                    setps = -1;
                    w.arrow.active = false;
                }
                else
                {
                    if (setps != 0)
                    {
                        w.SetArrow(atk_btn.transform.position, w.strDes[10], eArrowType.right);
                        setps = 0;
                    }
                }
                break;
            default:
                yield break;
        }

        // Any guide type other than eWeak_3 has already ended the chain; eWeak_3 keeps polling.
        StartCoroutine(SetWeakGuide());
    }
}
public class querenManager : MonoBehaviour
{
    public UILabel yuanbao;

    void Awake()
    {
        // The confirmation requests its gold cost as soon as the component wakes, and set_info
        // fills the text when the reply arrives.
        _System.netWorld.SendQuestionScenceInfo("Challenge.getAddChangeCost");
    }
    /// <summary>
    /// 设置增加挑战次数的显示的元宝和当前增加次数
    /// 
    /// 点击确认 Challenge.addChallengeTimes
    /// </summary>
    /// <param name="result"></param>
    public void set_info(ISFSObject result)
    {
        // The localized text takes "gold" from the server's cost and "time" from RankManager's
        // remaining plus_num as named replacements.
        Dictionary<string, string> dic_1 = new Dictionary<string, string>();
        dic_1.Add("gold", result.GetInt("cost").ToString());
        dic_1.Add("time", UISystemManager.uiManager.rankingUI.plus_num.ToString());
        yuanbao.text = MutliLanguage.GetText("challenge_label_confirm_use_gold_buy_challenge_hint", dic_1);
    }
}
