/*
 * Fills a panel from SmartFox replies: currency labels, eight reward slots, the price labels, a
 * five-digit sprite counter and a result log that grows upward. set_startinfo loads the initial
 * state, xunbao_case either sends a free single draw or opens the gold confirmation box, and
 * set_xunbao_info refreshes money, counter and log for each result. The public costs, xunbao_type,
 * dontwarm and free_cost_time are read back by the confirmation box and click handlers through
 * UISystemManager.uiManager.xunbaoUI.
 */
using UnityEngine;
using System.Collections;
using Sfs2X.Entities.Data;
public class XBManager : MonoBehaviour
{
    [SerializeField]
    private UILabel gold, assets, jianghun, reputation;
    [SerializeField]
    private Transform vipShop,window;
    private Vector3 pos = new Vector3();
    public UILabel cost_1, cost_12, cost_50;
    public Transform btn_12, btn_50;
    public int cost1, cost12, cost50;
    private int save_num, vip_level;
    public int time_save;
    public UILabel xunbao_info;
    [SerializeField]
    private UILabel warm;
    private Vector3 save_pos = new Vector3();
    private Vector4 save_pos2 = new Vector4();
    private string xunbao_tx;
    private int line_height;
    public int xunbao_type;
    public bool dontwarm;
    private int setps = -1;
    public long _yuanbao;
    public int free_cost_time;
    private void Awake()
    {
        pos = xunbao_info.transform.localPosition;
        Transform find = transform.FindChild("reward");
        // The reward panel's starting offset and clip range; set_xunbao_info restores both after
        // each result, returning the scrolled log to its starting view.
        save_pos = find.localPosition;
        save_pos2 = find.GetComponent<UIPanel>().clipRange;
        Setmoney();
        if (GameDate.vippower.vip_xb12)
        {
            UISystemManager.uiManager.set_enable(btn_12, true, true);
        }
        if (GameDate.vippower.vip_xb50)
        {
            UISystemManager.uiManager.set_enable(btn_50, true, true);
        }
        if (GameDate.vippower.vip_xb)
        {
            UISystemManager.uiManager.set_enable(vipShop, true, true);
        }
        else
        {
            UISystemManager.uiManager.set_enable(vipShop, false, true);
        }
    }
    public void Setmoney()
    {
        CMainData maindate = _System.gamedate.GetMainDate();
        _System.gamedate.SetMoney(assets, maindate.assets);
        _System.gamedate.SetMoney(gold, maindate.gold);
        _System.gamedate.SetMoney(reputation, maindate.reputation);
        _System.gamedate.SetMoney(jianghun, maindate.jianghun);
        _yuanbao = maindate.gold;
    }
    public void set_startinfo(ISFSObject result)
    {
        num_change(result.GetInt("finalReward"));
        ISFSArray info = result.GetSFSArray("rewardList");
        // dontwarm is the inverse of the server's ask flag and is set true again when the
        // confirmation box's checkbox is ticked.
        dontwarm = !result.GetBool("ask");
        if (result.ContainsKey("activityExternalDesc"))
        {
            warm.text = result.GetUtfString("activityExternalDesc");
        }
        else
        {
            warm.text = string.Empty;
        }
        int count = info.Count;
        for (int i = 0; i < count; i++)
        {
            // Entries fill children reward_1, reward_2 and so on in list order; the colour prefix
            // uses quality minus one as the index, so quality 1 takes GetCol()[0].
            Transform tt = this.transform.FindChild("reward_" + (i + 1).ToString());
            ISFSObject arr = info.GetSFSObject(i);
            Tools now = _System.dateBase.toolinfo[arr.GetUtfString("toolIndexName")];
            string col = _System.pubElemt.GetCol()[now.quality - 1] + arr.GetUtfString("toolName");
            xbclick xb = tt.GetComponent<xbclick>();
            xb.Setdes(now.desc, col);
            UISprite uisp = tt.FindChild("logo").GetComponent<UISprite>();
            uisp.spriteName = now.tu_name;
            uisp.enabled = true;
            tt.FindChild("name").GetComponent<UILabel>().text = col;
        }
        ISFSObject xunbaoType = result.GetSFSObject("xunbaoType");
        // Keys 1, 2 and 3 hold the prices for the single, 12 and 50 draws that xunbao_case and the
        // confirmation box read back.
        cost1 = xunbaoType.GetSFSObject("1").GetInt("cost");
        cost12 = xunbaoType.GetSFSObject("2").GetInt("cost");
        cost50 = xunbaoType.GetSFSObject("3").GetInt("cost");
        int time_num = result.GetInt("freeCount");
        free_cost_time = time_num;
        // With free draws left, cost_1 shows the free-count text instead of a price; the 12 and 50
        // labels always show prices.
        if (time_num > 0)
        {
            set_free_count(time_num);
        }
        else
        {
            cost_1.text = "【" + cost1.ToString() + " " + MutliLanguage.GetText("comm_money_gold") + "】";
        }
        cost_12.text = "【" + cost12.ToString() + " " + MutliLanguage.GetText("comm_money_gold") + "】";
        cost_50.text = "【" + cost50.ToString() + " " + MutliLanguage.GetText("comm_money_gold") + "】";
    }
    /// <summary>
    /// 设置免费次数
    /// </summary>
    public void set_free_count(int times)
    {
        // Zero or negative leaves the label as it was, so callers write the price themselves.
        if (times < 1)
        {
            return;
        }
        cost_1.text = "[00CC00]" + MutliLanguage.GetText("common_function_free_time", times.ToString());
    }
    /// <summary>
    /// 更改最终回馈金额
    /// </summary>
    /// <param name="num"></param>
    private void set_finalreward(int num)
    {
        // Clamped to five digits, matching the sprites num1 to num5 that clear_num hides. type is
        // the digit count and danwei is ten to the power type minus one: 3456 gives type 4 and
        // danwei 1000, and 0 gives one digit. A negative value matches no branch and leaves type
        // 0, so nothing is drawn.
        if (num > 99999)
        {
            num = 99999;
        }
        int type = 0, danwei = 10000;
        if (num / 10000 > 0)
        {
            type = 5;
        }
        else if (num / 1000 > 0)
        {
            type = 4; danwei = 1000;
        }
        else if (num / 100 > 0)
        {
            type = 3; danwei = 100;
        }
        else if (num / 10 > 0)
        {
            type = 2; danwei = 10;
        }
        else if (num / 1 > 0)
        {
            type = 1; danwei = 1;
        }
        else if (num == 0)
        {
            type = 1; danwei = 1;
        }
        // Hiding all five first stops a shorter number from leaving old digits visible.
        clear_num();
        set_num(num, type, danwei);
    }
    /// <summary>
    /// 设置数字啊
    /// </summary>
    /// <param name="num"></param>
    /// <param name="type"></param>
    private void set_num(int num, int type, int danwei)
    {
        Transform num_pa = transform.FindChild("final_rewarl");
        // Each extra digit moves the group 21 units right from x -390 for one digit.
        num_pa.localPosition = new Vector3(-390f + (type - 1) * 21, -77.14f, 0);
        // Writes the highest digit into num{type} and works down: 3456 gives num4 num_3, num3
        // num_4, num2 num_5, num1 num_6.
        for (; type > 0; type--)
        {
            num_pa.FindChild("num" + type.ToString()).GetComponent<UISprite>().enabled = true;
            num_pa.FindChild("num" + type.ToString()).GetComponent<UISprite>().spriteName = "num_" + (num / danwei).ToString();
            num = num % danwei;
            danwei = danwei / 10;
        }
    }
    private void clear_num()
    {
        Transform num_pa = transform.FindChild("final_rewarl");
        for (int i = 1; i < 6; i++)
        {
            num_pa.FindChild("num" + i).GetComponent<UISprite>().enabled = false;
        }
    }
    /// <summary>
    /// 更改总回馈的数字
    /// </summary>
    /// <param name="num"></param>
    public void num_change(int num)
    {
        // Redraws only on a changed value, but the delayed request below is started on every call.
        if (num != save_num)
        {
            save_num = num;
            set_finalreward(save_num);
        }
        StartCoroutine(num_plus());
    }
    public IEnumerator num_plus()
    {
        // One request for the current total five seconds later; nothing here repeats it.
        yield return new WaitForSeconds(5f);
        _System.netWorld.SendQuestionScenceInfo("XunBao.getFinalReward", false, true);

    }
    /// <summary>
    /// 设置寻宝结果的信息
    /// </summary>
    /// <param name="result"></param>
    public void set_xunbao_info(ISFSObject result)
    {
        Setmoney();
        UISystemManager.uiManager.GetLoadWondows("Effect_UI/Effect_xb", 0, 0);
        _System.music_manager.Play_effect(music_name.littlegood);
        string font_color = "[FFCC66]";
        string font_color2 = "[ffebcd]";
        // Stored without the change check that num_change uses, so the counter is redrawn on every
        // result.
        save_num = result.GetInt("finalReward");
        if (result.ContainsKey("activityExternalDesc"))
        {
            warm.text = result.GetUtfString("activityExternalDesc");
        }
        else
        {
            warm.text = string.Empty;
        }
        int time_num = result.GetInt("freeCount");
        free_cost_time = time_num;
        if (time_num > 0)
        {
            set_free_count(time_num);
        }
        else
        {
            cost_1.text = "【" + cost1.ToString() + " " + MutliLanguage.GetText("comm_money_gold") + "】";
        }
        set_finalreward(save_num);
        string result_tx = string.Empty;
        result_tx += font_color + result.GetUtfString("xunbaoType") + ":\n" + font_color2;
        line_height++;
        ISFSArray arr = result.GetSFSArray("rewardList");
        int count = arr.Count;
        for (int i = 0; i < count; i++)
        {
            ISFSObject temp = arr.GetSFSObject(i);
            // Level 0 maps to 1 and 1 maps to 2, and other levels pass unchanged; the checks run
            // in this order so level 0 becomes 1, not 2.
            int type = temp.GetInt("level");
            if (type == 1)
            {
                type = 2;
            }
            if (type == 0)
            {
                type = 1;
            }
            string color = _System.pubElemt.GetQuali_Color(type);
            result_tx += color + temp.GetUtfString("toolName") + font_color2 + " x" + temp.GetInt("toolCount").ToString() + "\n";
            line_height++;
        }
        // The newest result goes on top of the accumulated log.
        xunbao_tx = result_tx + xunbao_tx;
        xunbao_info.text = xunbao_tx;
        BoxCollider bc = xunbao_info.gameObject.GetComponent<BoxCollider>();
        // line_height counts the header and reward lines of every result and is never reset; past
        // 13 the collider is resized to the label's full height.
        if (line_height > 13)
        {//超过显示行数时扩大碰撞区以便滚屏
            bc.size = new Vector3(9f, xunbao_info.relativeSize.y, 1f);
            bc.center = new Vector3(4f, -xunbao_info.relativeSize.y / 2f, 0f);
        }
        xunbao_info.transform.parent.localPosition = save_pos;
        xunbao_info.transform.parent.GetComponent<UIPanel>().clipRange = save_pos2;
    }
    /// <summary>
    /// 1 单次（可免费） 2 12次 3 50次
    /// </summary>
    public void xunbao_case(int type)
    {
        xunbao_type = type;
        // The free count is read from the manager's xunbaoUI instance, not this one; a free single
        // draw skips the gold confirmation.
        if (type == 1 && UISystemManager.uiManager.xunbaoUI.free_cost_time > 0)
        {
            xunbao();
            return;
        }
        // An unknown type leaves cost and time at 0.
        int cost = 0, time = 0;
        switch (type)
        {
            case 1: cost = cost1; time = 1; break;
            case 2: cost = cost12; time = 12; break;
            case 3: cost = cost50; time = 50; break;
        }
        UISystemManager.uiManager.GoldUseMessageBox(transform, "xunbao", cost, "xunbao", MutliLanguage.GetText("xunbao_text_use_gold_hint", time.ToString()), 40);
    }
    /// <summary>
    /// 发起寻宝请求
    /// </summary>
    private void xunbao()
    {
        // 0 and anything above 3 send nothing.
        if (xunbao_type == 0 || xunbao_type > 3)
        {
            return;
        }
        SFSObject _temp = new SFSObject();
        _temp.PutInt("type", xunbao_type);
        _System.netWorld.Sendqestion("XunBao.xunbao", _temp);
    }
    // Use this for initialization
    void Start()
    {
        StartCoroutine(SetWeakGuide());
    }
    public IEnumerator SetWeakGuide()
    {
        // Runs only during the weak guide for a new player. Every half second it re-checks the
        // guide type and places the arrow at find_1 when it has not done so yet or the arrow is
        // hidden. It then restarts itself, so it ends only when the type is no longer eWeak_10 or
        // a flag turns off.
        if (WeakGuide.isWeakGuide == false || !GameDate.isNewPlay)
        {
            yield break;
        }
        yield return new WaitForSeconds(0.5f);
        Transform weak_ = UISystemManager.uiManager.transform.FindChild("WeakGuide");
        WeakGuide w = weak_.GetComponent<WeakGuide>();
        eWeakGuideType weakType = WeakGuide.weakType;
        switch (weakType)
        {
            case eWeakGuideType.eWeak_10:
                if (setps != 0 || w.arrow.active == false)
                {
                    w.SetArrow(transform.FindChild("find_1").position, w.strDes[20], eArrowType.left); setps = 0;
                };
                break;
            default:
                yield break;
        }
        StartCoroutine(SetWeakGuide());
    }

    public void SetWindow(string _name,string des)
    {
        window.FindChild("name").GetComponent<UILabel>().text = _name;
        window.FindChild("des").GetComponent<UILabel>().text = des;
        UISystemManager.uiManager.set_enable(window,true,true);
        // Stopped and started by name, so a new click cancels the pending hide and restarts the
        // two-second timer.
        StopCoroutine("window_go");
        StartCoroutine("window_go");
    }

    private IEnumerator window_go()
    {
        yield return new WaitForSeconds(2);
        UISystemManager.uiManager.set_enable(window, false, true);
    }
}
