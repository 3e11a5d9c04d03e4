/*
 * Drives a five-step dragon temple activity screen from server data. Start requests the temple
 * state, and SetInfo uses a reply object to fill labels, move the Choose marker onto a Ladder
 * step, build one reward block per step and show the featured hero. SetInfo also starts a
 * countdown that requests the state again when it reaches zero. ShowWindows, ShowSkill and
 * ShowReward open popups from that stored state, and some of them close themselves after a fixed
 * delay. Search0, Search1 and Search2 send seek requests for 1, 10 or 50 tries, ShowSeek renders a
 * seek reply, and CostRefresh followed by YesCostRefresh confirms and sends a paid refresh.
 */
using UnityEngine;
using System.Collections;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Requests;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Exceptions;
using Sfs2X.Util;
using Sfs2X.Logging;
using Sfs2X.Protocol;
using Sfs2X.Protocol.Serialization;
using System.Collections.Generic;
using System;

public class DragonPalaceManager : MonoBehaviour {
    /// <summary>
    /// Set by SetInfo from fengxiaolingBuyPrice; being static, the last value is shared by every
    /// instance and kept between screens.
    /// </summary>
    public static int costMoney = 0;
    [SerializeField]
    private UITexture showing_tex;
    [SerializeField]
    private UILabel showing_name;
    [SerializeField]
    private UILabel showGod_name;
    [SerializeField]
    private UILabel ui_name;
    [SerializeField]
    private UILabel active_name;
    [SerializeField]
    private UILabel active_time;
    [SerializeField]
    private UILabel active_info;
    [SerializeField]
    private Transform Lader;
    [SerializeField]
    private UILabel fengxiaolingNum;
    [SerializeField]
    private Transform rewardP;
    /// <summary>
    /// Latest fengxiaoling count, overwritten by both SetInfo and ShowSeek; static like costMoney.
    /// </summary>
    public static int nowFengxiaoling = 0;
    [SerializeField]
    private Transform Choose;
    /// <summary>
    /// One formatted reward block per step, in the same order as the Ladder children; ShowWindows
    /// reads entries 0 to 4.
    /// </summary>
    private string[] rewardList;
    /// <summary>
    /// Step names in the order the server's placeList gives them.
    /// </summary>
    private string[] palaceName;
    [SerializeField]
    private Transform window;
    [SerializeField]
    private UILabel show_info;
    [SerializeField]
    private Transform skillP;
    [SerializeField]
    private Transform godSkillP;
    [SerializeField]
    private UILabel Title;
    [SerializeField]
    private UILabel overTime;
    [SerializeField]
    private Transform Refreshui;
    [SerializeField]
    private Transform refreshPanel;
    /// <summary>
    /// Gold cost shown by CostRefresh; it stays 200 until SetInfo copies the server's money field
    /// over it.
    /// </summary>
    private int refreshCost = 200;
    private string costTip = string.Empty;
    /// <summary>
    /// Seconds left on the refresh countdown; SetRefreshTimeGo reads it on each tick and lowers it
    /// by one.
    /// </summary>
    private int refreshTime = 0;
    /// <summary>
    /// Keeps a second countdown chain from starting while one runs; only the zero branch of
    /// SetRefreshTimeGo clears it.
    /// </summary>
    private bool refreshTimeGoing = false;
    /// <summary>
    /// -1 means no hero has been loaded yet, which makes ShowSkill return at once.
    /// </summary>
    private int ShowHero = -1;
    /// <summary>
    /// Combined with the hero's skillId to build the skillDes key in ShowSkill.
    /// </summary>
    private int ShowQuality = -1;
    /// <summary>
    /// Chooses between the roleInfo and heroSkill tables here and between the two skill popups in
    /// ShowSkill.
    /// </summary>
    private bool isGodHero = false;
    private string godHeroDesc = string.Empty;

    // Use this for initialization
    void Start()
    {
        // Same request SetRefreshTimeGo sends when the countdown runs out.
        _System.netWorld.SendQuestionScenceInfo("Activities.getDragonTemple", false, true);
        UnityEngine.Debug.Log("in");
    }
    public void SetInfo(ISFSObject result)
    {
        ui_name.text = result.GetUtfString("activityName");
        active_name.text = result.GetUtfString("activityTitle");
        // A running countdown reads this field every second, so a new cd takes over at once even
        // though SetRefreshTime below will not start a second chain.
        refreshTime = result.GetInt("cd");
        UnityEngine.Debug.Log(refreshTime);
        SetRefreshTime();
        active_info.text = result.GetUtfString("activityDesc");
        nowFengxiaoling = result.GetInt("fengxiaoling");
        fengxiaolingNum.text = "x" + result.GetInt("fengxiaoling");
        costMoney = result.GetInt("fengxiaolingBuyPrice");
        int place = result.GetInt("curPlace");
        overTime.text = result.GetUtfString("endTime");
        refreshCost = result.GetInt("money");
        costTip = result.GetUtfString("refreshTip");
        // Once the activity has ended, the refresh control is hidden.
        if (result.GetBool("isEnd"))
        {
            UISystemManager.uiManager.set_enable(Refreshui,false);
        }
        UnityEngine.Debug.Log(place);
        // Place 5 puts the marker on the first step, the same spot as place 1; any other place p
        // goes to Ladder(p-1), so place 3 lands on Ladder2.
        if (place == 5)
        {
            SetJump(1);
        }
        else
        {
            SetJump(place);
        }
        ISFSArray rewardAllList = result.GetSFSArray("rewardAllList");
        ISFSArray listArray = result.GetSFSArray("placeList");
        rewardList = new string[listArray.Count];
        palaceName = new string[listArray.Count];
        UnityEngine.Debug.Log(listArray.Count);
        // Reads exactly five steps, matching the five Ladder children and the five cases in
        // ShowWindows.
        for (int i = 0; i < 5; i++)
        {
            string nameTemp = listArray.GetUtfString(i);
            palaceName[i] = nameTemp;
            // Each block opens with the step name and a localized reward heading inside NGUI color
            // markup, closed by [-], then a newline.
            rewardList[i] = "[dd23ff]" + nameTemp + " " + MutliLanguage.GetText("danaolonggong_text_reward") + "[-]\n";
            ISFSArray rewardList0 = rewardAllList.GetSFSArray(i);
            int j = rewardList0.Count;
            for (int k = 0; k < j; k++)
            {
                ISFSObject item = rewardList0.GetSFSObject(k);
                var toolIndexName = item.GetUtfString("toolIndexName");
                var reward_name = string.Empty;
                // The four currency ids use localized names; any other id is looked up in
                // toolinfo, whose entry supplies the name.
                switch (toolIndexName)
                {
                    case "gold":
                        reward_name = MutliLanguage.GetText("comm_money_gold");
                        break;

                    case "assets":
                        reward_name = MutliLanguage.GetText("comm_money_assets");
                        break;

                    case "reputation":
                        reward_name = MutliLanguage.GetText("comm_money_reputation");
                        break;

                    case "jianghun":
                        reward_name = MutliLanguage.GetText("comm_money_jianghun");
                        break;
                    default:
                        Tools rewardItem = _System.dateBase.toolinfo[item.GetUtfString("toolIndexName")];
                        reward_name = rewardItem.name;
                        break;
                }
                // Two items per line: index 0 has no separator, odd indexes follow a comma and
                // even indexes from 2 start a new line, so five items read "a x1,b x2", "c x3,d
                // x4", "e x5".
                string separator = string.Empty;
                if (k > 0 && k % 2 == 0)
                {
                    separator = "\n";
                }
                else if (k % 2 == 1)
                {
                    separator = ",";
                }
                rewardList[i] = rewardList[i] + separator + reward_name + " x" + item.GetInt("toolCount");
            }
            // Labels the matching step in the scene with its name.
            Lader.FindChild("Ladder" + i).FindChild("name").GetComponent<UILabel>().text = nameTemp;
        }

        ISFSObject heroInfo = result.GetSFSObject("activityHero");
        int heroId = heroInfo.GetInt("heroId");
        isGodHero = heroInfo.GetBool("isGodHero");
        godHeroDesc = heroInfo.GetUtfString("godHeroDesc");
        UnityEngine.Debug.Log(isGodHero);
        // A normal hero comes from roleInfo with a quality color and uses showing_name; a god hero
        // comes from heroSkill and uses showGod_name, so one of the two name labels is always left
        // empty.
        if (!isGodHero)
        {
            ShowHero = heroId;
            int quality = heroInfo.GetInt("quality");
            ShowQuality = quality;
            RoleInfo hero = _System.dateBase.roleInfo[heroId];
            showGod_name.text = string.Empty;
            showing_name.text = _System.pubElemt.GetQuali_Color(quality) + hero.name;
            Title.text = MutliLanguage.GetText("danaolonggong_text_hero_show");
            // Falls back to the no_show texture when the hero's image is missing under
            // General_show in Resources.
            if (UnityEngine.Resources.Load("General_show/" + hero.headName) != null)
            {
                set_show(showing_tex, hero.headName);
            }
            else
            {
                set_show(showing_tex, "no_show");
            }
        }
        else
        {
            Title.text = MutliLanguage.GetText("danaolonggong_text_hero_show");
            ShowHero = heroId;
            HeroSkillInfo hero1 = _System.dateBase.heroSkill[heroId];
            showing_name.text = string.Empty;
            showGod_name.text = "[dd23ff]" + MutliLanguage.GetText("danaolonggong_text_hero_show_godHero") + " " + hero1.heroname;
            if (UnityEngine.Resources.Load("General_show/" + hero1.picture) != null)
            {
                set_show(showing_tex, hero1.picture);
            }
            else
            {
                set_show(showing_tex, "no_show");
            }
        }
    }
    /// <summary>
    /// Clears the refresh label while time remains, then starts the countdown chain unless one is
    /// already running.
    /// </summary>
    private void SetRefreshTime()
    {
        if(refreshTimeGoing)
        {
            return;
        }
        if (refreshTime > 0)
        {
            Refreshui.FindChild("uilabel").GetComponent<UILabel>().text = string.Empty;
        }
        refreshTimeGoing = true;
        StartCoroutine(SetRefreshTimeGo());
    }
    /// <summary>
    /// Each run shows the remaining time, waits one second, lowers refreshTime and starts a fresh
    /// copy of itself, so the countdown is a chain of coroutines. With refreshTime 3 it shows
    /// 00:00:03, 00:00:02 and 00:00:01. At zero it clears the timer, shows the re-enter hint,
    /// releases refreshTimeGoing and requests the temple state again.
    /// </summary>
    IEnumerator SetRefreshTimeGo()
    {
        if (refreshTime <= 0)
        {
            active_time.text = string.Empty;
            Refreshui.FindChild("uilabel").GetComponent<UILabel>().text = MutliLanguage.GetText("danaolonggong_text_reenter_refresh");
            refreshTimeGoing = false;
            _System.netWorld.SendQuestionScenceInfo("Activities.getDragonTemple", false, true);
        }
        else
        {
            // Uses int_to_time's default hh:mm:ss form, so 3725 seconds shows as 01:02:05.
            active_time.text = MutliLanguage.GetText("danaolonggong_text_after_time_refresh_reward", int_to_time(refreshTime));
            yield return new WaitForSeconds(1);
            refreshTime--;
            StartCoroutine(SetRefreshTimeGo());
        }
    }
    private void set_show(UITexture uit, string name)
    {
        // The as cast leaves mainTexture null if the asset is missing or is not a Texture2D.
        uit.material.mainTexture = UnityEngine.Resources.Load("General_show/" + name) as Texture2D;
        uit.enabled = true;
    }
    /// <summary>
    /// count is 1-based: count n moves Choose onto Ladder(n-1), so callers pass 1 to 5.
    /// </summary>
    private void SetJump(int count)
    {
        Choose.localPosition = Lader.FindChild("Ladder" + (count - 1)).localPosition;
    }
    /// <summary>
    /// Ladder0 to Ladder4 pick the matching reward block. Any other name leaves show_info unchanged
    /// but still opens the window.
    /// </summary>
    private void ShowWindows(string btnname)
    {
        UnityEngine.Debug.Log("btnname=" + btnname);
        switch (btnname)
        {
            case "Ladder0":
                show_info.text = rewardList[0];
                break;
            case "Ladder1":
                show_info.text = rewardList[1];
                break;
            case "Ladder2":
                show_info.text = rewardList[2];
                break;
            case "Ladder3":
                show_info.text = rewardList[3];
                break;
            case "Ladder4":
                show_info.text = rewardList[4];
                break;
        }
        // Stopping by name before starting restarts the timer, so repeated taps keep the window
        // open for two seconds after the last tap.
        StopCoroutine("con_showWindow");
        StartCoroutine("con_showWindow");
    }
    IEnumerator con_showWindow()
    {
        UISystemManager.uiManager.set_enable(window, true);
        yield return new WaitForSeconds(2f);
        UISystemManager.uiManager.set_enable(window, false);
    }

    /// <summary>
    /// A normal hero's skill comes from skillDes under "skillId_quality", so skill 12 at quality 3
    /// reads "12_3". A god hero shows the name label's text and godHeroDesc instead. In both cases
    /// the other popup is closed first, and the chosen popup gets a fresh five-second timer.
    /// </summary>
    public void ShowSkill()
    {
        if (ShowHero == -1)
        {
            return;
        }
        if (!isGodHero)
        {
            RoleInfo hero = _System.dateBase.roleInfo[ShowHero];
            UILabel name = skillP.FindChild("name").GetComponent<UILabel>();
            name.text = _System.pubElemt.GetQuali_Color(ShowQuality) + hero.name;
            UILabel skillname = skillP.FindChild("skillname").GetComponent<UILabel>();
            UILabel skill = skillP.FindChild("skill").GetComponent<UILabel>();
            SkillDes skillDes = _System.dateBase.skillDes[hero.skillId + "_" + ShowQuality];
            skillname.text = skillDes.skillname;
            skill.text = skillDes.des;
            // The other popup is closed only if it carries a UIPanel.
            if (godSkillP.GetComponent<UIPanel>())
            {
                UISystemManager.uiManager.set_enable(godSkillP, false);
            }
            StopCoroutine("con_showskillWindow");
            StartCoroutine("con_showskillWindow");
        }
        else
        {
            UnityEngine.Debug.Log("in");
            // Copies the displayed god hero name, including its color markup and localized prefix.
            godSkillP.FindChild("name").GetComponent<UILabel>().text = showGod_name.text;
            godSkillP.FindChild("skill").GetComponent<UILabel>().text = godHeroDesc;
            if (skillP.GetComponent<UIPanel>())
            {
                UISystemManager.uiManager.set_enable(skillP, false);
            }
            StopCoroutine("con_showGodskillWindow");
            StartCoroutine("con_showGodskillWindow");
        }
        
    }
    /// <summary>
    /// Shown for five seconds; ShowSkill restarts it by name, so repeated taps extend it.
    /// </summary>
    IEnumerator con_showskillWindow()
    {
        UISystemManager.uiManager.set_enable(skillP, true);
        yield return new WaitForSeconds(5f);
        UISystemManager.uiManager.set_enable(skillP, false);
    }
    IEnumerator con_showGodskillWindow()
    {
        UISystemManager.uiManager.set_enable(godSkillP, true);
        yield return new WaitForSeconds(5f);
        UISystemManager.uiManager.set_enable(godSkillP, false);
    }
    /// <summary>
    /// The name of a currency reward; null for a tool, which toolinfo names.
    /// </summary>
    private string GetMoneyName(string indexName)
    {
        switch (indexName)
        {
            case "gold":
            case "assets":
            case "reputation":
            case "jianghun":
                return MutliLanguage.GetText("comm_money_" + indexName);
        }
        return null;
    }
    /// <summary>
    /// relativeSize.y above 4 enlarges the popup. Each unit past 4 adds 28 to the background height
    /// and moves the sure button down 14, so 6 gives height 276 and button y -98. The popup opens
    /// here and is not closed by this class.
    /// </summary>
    private void ShowReward(string tex)
    {
        UILabel rewardPInfo = rewardP.FindChild("Label").GetComponent<UILabel>();
        UISlicedSprite bg = rewardP.FindChild("bg").GetComponent<UISlicedSprite>();
        Transform sureTrans = rewardP.FindChild("sure");
        rewardPInfo.text = tex;
        float num = rewardPInfo.relativeSize.y;
        if (num > 4)
        {
            bg.transform.localScale = new Vector3(330, 220f + (num - 4) * 28f, 1f);
            sureTrans.localPosition = new Vector3(0, -70f - (num - 4) * 14f);
        }
        else
        {
            bg.transform.localScale = new Vector3(330, 220f, 1f);
            sureTrans.localPosition = new Vector3(0, -70f);
        }

        UISystemManager.uiManager.set_enable(rewardP,true);
    }
    /// <summary>
    /// Updates the token count and marker from a seek reply, then reports the rewards. A single
    /// seek that does not end on place 5 shows one toast per tool item. A single seek ending on
    /// place 5 lists all rewards, one per line, in the ShowReward popup. A multi-seek lists all
    /// rewards two per line, with tool names colored by quality.
    /// </summary>
    public void ShowSeek(ISFSObject result)
    {
        bool isSucess = result.GetBool("isSucess");
        nowFengxiaoling = result.GetInt("fengxiaoling");
        fengxiaolingNum.text = "x" + result.GetInt("fengxiaoling");
        int times = result.GetInt("times");
        int placeNow = result.GetInt("curPlace");
        UnityEngine.Debug.Log("times=" + times);
        string rewardInfo;
        if (times == 1)
        {
            {
                UnityEngine.Debug.Log(placeNow);
                if (placeNow == 5)
                {
                    SetJump(1);
                }
                else
                {
                    SetJump(placeNow);
                }
                ISFSArray rewardList = result.GetSFSArray("rewardList");
                UnityEngine.Debug.Log(rewardList.Count);
                // Currency rewards get no toast here. Each tool item gets one toast, with its
                // toolinfo name and count filled into the localized text.
                if (placeNow != 5)
                {
                    for (int i = 0; i < rewardList.Count; i++)
                    {
                        ISFSObject item = rewardList.GetSFSObject(i);
                        var toolIndexName = item.GetUtfString("toolIndexName");
                        switch (toolIndexName)
                        {
                            case "gold":
                                continue;

                            case "assets":
                                continue;

                            case "reputation":
                                continue;

                            case "jianghun":
                                continue;
                            default:
                                Tools rewardItem = _System.dateBase.toolinfo[item.GetUtfString("toolIndexName")];
                                Dictionary<string, string> str= new Dictionary<string, string>();
                                str.Add("name", rewardItem.name);
                                str.Add("count", item.GetInt("toolCount").ToString());
                                UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("danaolonggong_text_getReward",str), 1);
                                break;
                        }
                    }
                }
                else
                {
                    rewardInfo = "[dd23ff]" + MutliLanguage.GetText("danaolonggong_text_getReward_hint");
                    for (int i = 0; i < rewardList.Count; i++)
                    {
                        ISFSObject item = rewardList.GetSFSObject(i);
                        UnityEngine.Debug.Log(item.GetUtfString("toolIndexName"));
                        // GetMoneyName returns null for non-currency ids, so ?? falls back to the
                        // tool's toolinfo name.
                        string rewardName = GetMoneyName(item.GetUtfString("toolIndexName")) ?? _System.dateBase.toolinfo[item.GetUtfString("toolIndexName")].name;
                        if (i>0)
                        {
                            rewardInfo=rewardInfo+"\n" + rewardName + " x" + item.GetInt("toolCount");
                        }
                        else
                        {
                            rewardInfo = rewardInfo  + rewardName + " x" + item.GetInt("toolCount");
                        }
                        // Called on every pass with the text built so far, so after the last item
                        // the popup shows the full list.
                        ShowReward(rewardInfo);
                    }
                }
            }
        }
        else
        {
            ISFSArray rewardList = result.GetSFSArray("rewardList");
            rewardInfo = MutliLanguage.GetText("danaolonggong_text_getReward_hint_prefix");
            if (placeNow == 5)
            {
                SetJump(1);
            }
            else
            {
                SetJump(placeNow);
            }
            UnityEngine.Debug.Log(rewardList.Count);
            for (int i = 0; i < rewardList.Count; i++)
            {
                ISFSObject item = rewardList.GetSFSObject(i);
                string prefix = string.Empty;
                // Same two-per-line separator scheme as the reward blocks in SetInfo.
                if (i > 0 && i % 2 == 0)
                {
                    prefix = "\n";
                }
                else if (i % 2 == 1)
                {
                    prefix = ",";
                }
                string normalName = item.GetUtfString("toolIndexName");
                UnityEngine.Debug.Log(item.GetUtfString("toolIndexName"));
                string rewardName = GetMoneyName(normalName);
                if (rewardName == null)
                {
                    Tools rewardItem = _System.dateBase.toolinfo[normalName];
                    rewardName = _System.pubElemt.GetQuali_Color(rewardItem.quality) + rewardItem.name;
                }
                rewardInfo = rewardInfo + prefix + rewardName + " x" + item.GetInt("toolCount");

                // As in the place-5 branch, each pass redraws the popup with the growing list.
                ShowReward(rewardInfo);
            }
        }
    }
    /// <summary>
    /// With hours it builds hh:mm:ss from the right: seconds, then minutes mod 60, then whole
    /// hours, each padded to two digits, so 3725 gives 01:02:05. Hours of 100 or more print in
    /// full. Without hours it gives mm:ss with minutes not wrapped, so 3725 gives 62:05.
    /// </summary>
    private string int_to_time(int time,bool hours = true)
    {
        string timestring = string.Empty;
        int tem = 0;
        int tem2 = 0;
        if (hours)
        {
            tem2 = (time % 60);
            if (tem2 < 10)
            {
                timestring = ":0" + tem2 + "";
            }
            else
            {
                timestring = ":" + tem2;
            }
            tem = time / 60;
            tem2 = tem % 60;
            if (tem2 < 10)
            {
                timestring = ":0" + tem2 + timestring;
            }
            else
            {
                timestring = ":" + tem2 + timestring;
            }
            tem = time / 3600;
            if (tem < 10)
            {
                timestring = "0" + tem + timestring;
            }
            else
            {
                timestring = tem + timestring;
            }
        }
        else
        {
            tem = time / 60;
            if (tem < 10)
            {
                timestring = "0" + tem;
            }
            else
            {
                timestring = tem + "";
            }
            tem = (time % 60);
            if (tem < 10)
            {
                timestring = timestring + ":0" + tem;
            }
            else
            {
                timestring = timestring + ":" + tem;
            }
        }


        return timestring;
    }
    /// <summary>
    /// Requests a single seek; Search1 and Search2 send the same request with times 10 and 50.
    /// </summary>
    private void Search0()
    {
        UnityEngine.Debug.Log("000");
        SFSObject sendInfo = new SFSObject();
        sendInfo.PutInt("times", 1);
        _System.netWorld.Sendqestion("Activities.seekDragonTemple", sendInfo);
    }
    private void Search1()
    {
        UnityEngine.Debug.Log("000");
        SFSObject sendInfo = new SFSObject();
        sendInfo.PutInt("times", 10);
        _System.netWorld.Sendqestion("Activities.seekDragonTemple", sendInfo);
    }
    private void Search2()
    {
        UnityEngine.Debug.Log("000");
        SFSObject sendInfo = new SFSObject();
        sendInfo.PutInt("times", 50);
        _System.netWorld.Sendqestion("Activities.seekDragonTemple", sendInfo);
    }
    /// <summary>
    /// Fills the confirm panel with refreshCost in color markup and the server's tip. Nothing is
    /// sent until YesCostRefresh.
    /// </summary>
    private void CostRefresh()
    {
        refreshPanel.FindChild("info").GetComponent<UILabel>().text = MutliLanguage.GetText("danaolonggong_text_use_gold_hint", "[c4730a]" + refreshCost);
        refreshPanel.FindChild("warm").GetComponent<UILabel>().text = costTip;
        UISystemManager.uiManager.set_enable(refreshPanel, true);
    }
    /// <summary>
    /// Closes the confirm panel before sending the refresh request.
    /// </summary>
    private void YesCostRefresh()
    {
        UISystemManager.uiManager.set_enable(refreshPanel, false);
        _System.netWorld.SendQuestionScenceInfo("Activities.getRefreshDragonTemple", false, true);
    }
}
