/*
 * Shows the second arena stage: the support count, a duel countdown, an update button and, for
 * each match in the list, both teams' members with support buttons and a weakness buff marker.
 * Set_ui fills the panels and stores each match's buff name, effect and description in buffs.
 * setBuff later reads that array to show a popup for three seconds. The countdown runs through
 * duel_time, formatted by int_to_time, and restarts itself every second until it reaches zero.
 */
using UnityEngine;
using System.Collections;
using Sfs2X;
using Sfs2X.Logging;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Requests;
using Sfs2X.Entities.Data;
using Sfs2X.Util;
using System.Collections.Generic;
using System;

//【覇王競技場第二場初始化數據】
public class QXZL_Audition_Over : MonoBehaviour
{
    [SerializeField]
    UILabel bingo;
    [SerializeField]
    UILabel time;
    int duelTime;//决斗倒计时
    /// <summary>
    /// Updated from supportCount on each payload. The label shows it against supportMaxCount, for
    /// example 2/5.
    /// </summary>
    public int my_bingo;//剩余声援数



    [SerializeField]
    Transform update_atr;

    //buff的提示信息----------------start
    [SerializeField]
    Transform buff_p;
    [SerializeField]
    UIPanel buff_tran;
    [SerializeField]
    UILabel buff_name, buff_tx, buff_info;

    /// <summary>
    /// One entry per match, indexed like the list in Set_ui, each holding name, effect and desc in
    /// that order. Only three matches fit, so a fourth list entry raises IndexOutOfRangeException.
    /// </summary>
    public string[][] buffs = new string[3][];
    //--------------------------------------------end

    public void Set_ui(ISFSObject result)
    {
        my_bingo = result.GetInt("supportCount");
        	bingo.text = MutliLanguage.GetText("qunxiong_text_geizan")+my_bingo+"/"+result.GetInt("supportMaxCount");

        duelTime=result.GetInt("stageTwoLeaveTime");
        // The countdown starts only while the label is still empty. Its first step writes to the
        // label, so later payloads only refresh duelTime, which the running loop reads on its next
        // tick.
        if (time.text == string.Empty)
            StartCoroutine(duel_time());
        bool update_o = result.GetBool("isCanUpdateData");
        if (update_o)
        {
            UISystemManager.uiManager.set_enable(update_atr, true, true);
        }
        else
        {
            UISystemManager.uiManager.set_enable(update_atr, false, true);
        }

        ISFSArray list = result.GetSFSArray("list");
        int count = list.Count;
        // Entry i drives the child con_{i+1}, the buff marker named {i+1} under buff_p, and
        // buffs[i].
        for (int i = 0; i < count; i++)
        {
            Transform temp = this.transform.FindChild("con_"+(i+1));
            ISFSObject temp_data = list.GetSFSObject(i);


            //显示Buff相关------------------------------------------
            ISFSObject weakBuffInfo = temp_data.GetSFSObject("weakBuff");
            buffs[i] = new string[3];
               
            int _buff_num = weakBuffInfo.GetInt("buffLevel");
            Transform _b_num = buff_p.FindChild((i+1).ToString());
            // A positive buffLevel shows the marker with an x prefix, for example x2. Zero or less
            // hides it, but the popup texts below are still stored.
            if (_buff_num > 0)
            {
                _b_num.FindChild("buff_num").GetComponent<UILabel>().text = "x"+_buff_num;
                UISystemManager.uiManager.set_enable(_b_num, true, true);
            }
            else
            {
                UISystemManager.uiManager.set_enable(_b_num, false, true);

            }

            //buff的弹出框相关 根据回答数值
            buffs[i][0] = weakBuffInfo.GetUtfString("name");
            buffs[i][1] = weakBuffInfo.GetUtfString("effect");
            buffs[i][2] = weakBuffInfo.GetUtfString("desc");

            // teamArray holds one member array per team, and teamName holds the matching names.
            // When teamArray is empty the whole match panel is skipped and keeps its earlier
            // content.
            ISFSArray teamArray = temp_data.GetSFSArray("team");
            ISFSArray teamNameArray = temp_data.GetSFSArray("teamName");

            //当此对战存在队伍时
            if (teamArray.Count >= 1)
            {
                //1队名
                Transform teamAName = temp.FindChild("1");
                teamAName.FindChild("team_name").GetComponent<UILabel>().text = teamNameArray.GetUtfString(0);
                //2队名
                Transform teamBName = temp.FindChild("2");
                // The second team is optional. With only one team, teamB is null and its member
                // loop runs zero times.
                if (teamNameArray.Count > 1)
                    teamBName.FindChild("team_name").GetComponent<UILabel>().text = teamNameArray.GetUtfString(1);

                //1队成员
                ISFSArray teamA = teamArray.GetSFSArray(0);
                ISFSArray teamB = teamArray.Count > 1 ? teamArray.GetSFSArray(1) : null;

                int teamAmCount = 0;//team1的成员数
                if (teamA != null)
                {
                    teamAmCount = teamA.Count;
                }

                for (int ii = 0; ii < teamAmCount; ii++)
                {
                    ISFSObject teama_data = teamA.GetSFSObject(ii);//成员数据
                    string team_ma_name = teama_data.GetUtfString("userRoleName");
                    int team_ma_level = teama_data.GetInt("userRoleLevel");
                    teamAName.FindChild("name" + (ii + 1)).GetComponent<UILabel>().text = team_ma_name + "(Lv" + team_ma_level + ")";
                    teamAName.FindChild("num" + (ii + 1)).GetComponent<UILabel>().text = "[00aeef]"+teama_data.GetInt("supportCount");
                    Transform zanBtn = teamAName.FindChild("zan" + (ii + 1));
                    if (zanBtn == null)
                        continue;
                    zanBtn.GetComponent<QXZL_click>().zan_memberId = teama_data.GetInt("campTeamWarInfoId");//战报Id
                    // After renaming, later payloads no longer find this button under zan{n} and
                    // skip it through continue. The member id and the enabling therefore happen
                    // once per button.
                    zanBtn.name = "zan";
                    UISystemManager.uiManager.set_enable(zanBtn, true, true);
                }

                //2队成员
                teamAmCount = 0;
                if (teamB != null)
                {
                    teamAmCount = teamB.Count;
                }
                for (int ii = 0; ii < teamAmCount; ii++)
                {
                    ISFSObject teamb_data = teamB.GetSFSObject(ii);//成员数据
                    string team_mb_name = teamb_data.GetUtfString("userRoleName");
                    int team_mb_level = teamb_data.GetInt("userRoleLevel");
                    teamBName.FindChild("name" + (ii + 1)).GetComponent<UILabel>().text = team_mb_name + "(Lv" + team_mb_level + ")";
                    teamBName.FindChild("num" + (ii + 1)).GetComponent<UILabel>().text = "[00aeef]"+teamb_data.GetInt("supportCount");
                    Transform zanBtn = teamBName.FindChild("zan" + (ii + 1));
                    if (zanBtn == null)
                        continue;
                    zanBtn.GetComponent<QXZL_click>().zan_memberId = teamb_data.GetInt("campTeamWarInfoId");//战报Id
                    zanBtn.name = "zan";
                    UISystemManager.uiManager.set_enable(zanBtn, true, true);
                }
            }


        }

    }

    /// <summary>
    /// Same per-second self-restarting loop as on the audition screen. At zero or below it shows
    /// the duel-start text.
    /// </summary>
    IEnumerator duel_time()
    {
        if (duelTime <= 0)
        {
            time.text = MutliLanguage.GetText("qunxiong_text_juezhan_start");
            yield break;
        }

        time.text = int_to_time(duelTime, true);
        yield return new WaitForSeconds(1f);
        duelTime--;
        StartCoroutine(duel_time());
    }


    /// <summary>
    /// Same formatting as the audition screen. duel_time always asks for HH:MM:SS, so 59 gives
    /// 00:00:59.
    /// </summary>
    private string int_to_time(int time, bool hours)
    {
        string times = string.Empty;
        int minirte = 0, second = 0;

        if (hours)
        {
            second = time % 60;
            if (second < 10)
            {
                times = ":0" + second.ToString();
            }
            else
            {
                times = ":" + second.ToString();
            }
            minirte = time / 60;
            second = minirte % 60;
            if (second < 10)
            {
                times = ":0" + second.ToString() + times;
            }
            else
            {
                times = ":" + second.ToString() + times;
            }
            minirte = time / 3600;
            if (minirte < 10)
            {
                times = "0" + minirte + times;
            }
            else
            {
                times = minirte + times;
            }
        }
        else
        {
            minirte = time / 60;
            if (minirte < 10)
            {
                times = "0" + minirte.ToString();
            }
            else
            {
                times = minirte.ToString();
            }
            minirte = time % 60;
            if (minirte < 10)
            {
                times = times + ":0" + minirte.ToString();
            }
            else
            {
                times = times + ":" + minirte.ToString();
            }
        }

        return times;
    }


    public void setBuff(string num)
    {
        // Stopping by name first restarts the three-second timer. A new click therefore replaces
        // the text and extends the display instead of letting an older timer hide the popup early.
        StopCoroutine("set_buff");
        StartCoroutine("set_buff", num);
    }

    public IEnumerator set_buff(string num)
    {
        // num is the 1-based marker name, so "1" reads buffs[0]. Non-numeric text throws
        // FormatException, and a slot Set_ui never filled is still null.
        int _num = Convert.ToInt32(num) - 1;
        buff_name.text = buffs[_num][0];
        buff_tx.text = buffs[_num][1];
        buff_info.text = "[6C6C6C]" + buffs[_num][2];
        // The popup is shown by enabling the UIPanel and hidden again after three seconds.
        buff_tran.enabled = true;
        
        yield return new WaitForSeconds(3);
        buff_tran.enabled = false;
    }





}
