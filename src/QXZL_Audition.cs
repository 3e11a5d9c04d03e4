/*
 * Fills the arena audition screen from one server payload and keeps two on-screen countdowns
 * running between payloads. Set_ui stores both remaining times in fields and starts a countdown
 * coroutine only when the stored value was not already positive, so a countdown that is still
 * running reads the refreshed value on its next tick. It then writes the player's totals, the
 * round, the reward text, the country badge, the win markers, the ranking rows and the two
 * three-slot team panels. Whether the player is in the active team decides which server array
 * counts as the player's own team. Each countdown formats its seconds through int_to_time and
 * restarts itself every second until its field reaches zero.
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


public class QXZL_Audition : MonoBehaviour
{
    /// <summary>
    /// Receives the wins, experience and assets texts that Set_ui concatenates.
    /// </summary>
    [SerializeField]
    UILabel my_point;

    //【覇王競技場】
    [SerializeField]
    UILabel auidition_time;
    [SerializeField]
    UILabel Round;
    /// <summary>
    /// Parent of the ranking rows. Child i shows entry i of rankInfo, so it needs at least as many
    /// children as the server sends entries.
    /// </summary>
    [SerializeField]
    private Transform rank;
    [SerializeField]
    UILabel round_time;
    [SerializeField]
    UISprite country;
    /// <summary>
    /// Its child named reward gets the teamWarReward text on every call, whether or not the panel
    /// ends up shown.
    /// </summary>
    [SerializeField]
    private Transform win_rewards;
    [SerializeField]
    UILabel rewards;
    /// <summary>
    /// Marker for the player's side. The switches in Set_ui swap teamWarState 1 and 2 for a
    /// passive-team player so that this marker keeps matching the player's team, and team2_win
    /// matches the opponent.
    /// </summary>
    [SerializeField]
    UISprite team1_win;
    [SerializeField]
    UISprite team2_win;
    /// <summary>
    /// Needs three child slots, each with head, level, name1, point and wins children. enemy_team
    /// uses the same layout.
    /// </summary>
    [SerializeField]
    Transform my_team;
    [SerializeField]
    Transform enemy_team;


    [SerializeField]
    int warid;
    /// <summary>
    /// Also tells whether auidition_less_time is still looping: it stays positive while that loop
    /// runs and ends at zero or below.
    /// </summary>
    int stageOneLeaveTime;//予選戦剩余时间
    int nextRoundLeaveTime;//下次比赛剩余时间
    /// <summary>
    /// Each flag records whether its countdown field was still positive before the new payload
    /// overwrote it.
    /// </summary>
    bool timeisgo1;
    bool timeisgo2;


    public void Set_ui(ISFSObject result)
    {
        // A positive old value means the countdown is still looping and will pick up the new value
        // itself. Starting a second loop would make two loops each subtract one per second.
        if (stageOneLeaveTime > 0)
            timeisgo1 = true;
        else
            timeisgo1 = false;

        stageOneLeaveTime = result.GetInt("stageOneLeaveTime");
        // Started by name. If the new value is zero or less, the coroutine writes the ended text
        // at once and stops.
        if (!timeisgo1)
            StartCoroutine("auidition_less_time");
      

        if (nextRoundLeaveTime > 0)
            timeisgo2 = true;
        else
            timeisgo2 = false;

        nextRoundLeaveTime = result.GetInt("nextRoundLeaveTime");
        // Same guard for the next-round countdown. A fresh start with zero shows the ready text
        // and calls SetLoading immediately.
        if (!timeisgo2)
            StartCoroutine("round_less_time");

        // Each piece passes its number, prefixed by the NGUI colour tag [c4730a], as the argument
        // of a localized text. The three results are appended directly onto one another.
        string points = string.Empty;
        int WinCount = result.GetInt("myWinCount");
        points += MutliLanguage.GetText("qunxiong_text_my_fight_result", "[c4730a]" + WinCount);
        int TotalExperience = result.GetInt("myTotalExperience");
        points += MutliLanguage.GetText("qunxiong_text_get_total_experience", "[c4730a]" + TotalExperience);
        int TotalAssets = result.GetInt("myTotalAssets");
        points += MutliLanguage.GetText("qunxiong_text_get_total_assets", "[c4730a]" + TotalAssets);
        my_point.text = points;

        int nowRound = result.GetInt("nowRound");
        Round.text = MutliLanguage.GetText("qunxiong_text_haixuan_round", nowRound.ToString());


        string win_rewards1 = result.GetUtfString("teamWinReward");
        win_rewards.FindChild("reward").GetComponent<UILabel>().text = win_rewards1;

        //国家
        int country1 = result.GetInt("contryId");
        // contryId 1, 2 and 3 select the shu, wei and wu sprites. Any other id hides the badge, so
        // a badge from an earlier payload does not stay visible.
        switch (country1)
        {
            case 1:
                country.spriteName = "shu";
                country.enabled = true;
                break;
            case 2:
                country.spriteName = "wei";
                country.enabled = true;
                break;
            case 3:
                country.spriteName = "wu";
                country.enabled = true;
                break;
            default:
                country.enabled = false;
                break;
        }

        //队名位置
        int Direction = 1;
        // Direction 1 means the player is in the active team and 2 the passive one. It decides
        // both the marker mapping and which of activeTeam or passiveTeam is shown as the player's
        // team.
        bool isActive=result.GetBool("isInActiveTeam");
        if (!isActive)
        {

            Direction = 2;
        }

        int winformation1 = result.GetInt("teamWarState");
        bool isWinReward=false;
        if (Direction == 1)
        {
            // For an active-team player, states 1 and 3 light team1_win and grant the reward, 2
            // lights team2_win, and 0 clears both. Unlisted values leave the markers untouched and
            // keep the reward hidden.
            switch (winformation1)
            {
                case 0:
                    team1_win.enabled = false;
                    team2_win.enabled = false;
                    isWinReward=false;
                    break;
                case 1:
                    team1_win.enabled = true;
                    team2_win.enabled = false;
                    isWinReward=true;
                    break;
                case 2:
                    team1_win.enabled = false;
                    team2_win.enabled = true;
                    isWinReward=false;
                    break;

                case 3:
                    team1_win.enabled = true;
                    team2_win.enabled = false;
                    isWinReward=true;
                    break;
                default:
                    break;
            }
        }

        else
        {
            // For a passive-team player, states 1 and 2 are swapped. State 3 still lights
            // team1_win but sets no reward, so state 3 shows the reward panel only to active-team
            // players.
            switch (winformation1)
            {
                case 0:
                    team1_win.enabled = false;
                    team2_win.enabled = false;
                    isWinReward=false;
                    break;
                case 2:
                    team1_win.enabled = true;
                    team2_win.enabled = false;
                    isWinReward=true;
                    break;
                case 1:
                    team1_win.enabled = false;
                    team2_win.enabled = true;
                    isWinReward=false;
                    break;

                case 3:
                    team1_win.enabled = true;
                    team2_win.enabled = false;
                    isWinReward=false;
                    break;
                default:
                    break;

            }
        }
        if (isWinReward)
            UISystemManager.uiManager.set_enable(win_rewards,true,false);
        else
            UISystemManager.uiManager.set_enable(win_rewards,false,false);


        //队伍名字
        ISFSArray rankInfo = result.GetSFSArray("rankInfo");
        // Ranking rows beyond count are not cleared and keep their text from an earlier payload.
        int count = rankInfo.Count;
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                Transform _rank = rank.GetChild(i);
                ISFSObject rank_info = rankInfo.GetSFSObject(i);
                _rank.FindChild("name").GetComponent<UILabel>().text = rank_info.GetUtfString("userRoleName");
                _rank.FindChild("wins").GetComponent<UILabel>().text = MutliLanguage.GetText("common_liangci_win", "[00aeef]" + rank_info.GetInt("winCount"));
                _rank.FindChild("point").GetComponent<UILabel>().text = "[c4730a]" + MutliLanguage.GetText("qunxiong_text_jifen", rank_info.GetInt("warExploit").ToString());

            }
        }

        //我的队伍
        ISFSArray my_team_info;
        if (Direction == 1)
            my_team_info = result.GetSFSArray("activeTeam");
        else
            my_team_info = result.GetSFSArray("passiveTeam");
        // count doubles as the number of members still to place, so slot i is filled while the
        // original count is above i. For example, with 2 members slots 0 and 1 are filled and slot
        // 2 is blanked. An empty array skips the loop, so all three slots keep their previous
        // content, and members past the third are never shown.
        count = my_team_info.Count;
        if (count > 0)
        {
            for (int i = 0; i < 3; i++)
            {
                Transform _my_team = my_team.GetChild(i);
                UISprite head = _my_team.FindChild("head").GetComponent<UISprite>();
                UILabel level = _my_team.FindChild("level").GetComponent<UILabel>();
                UILabel name1 = _my_team.FindChild("name1").GetComponent<UILabel>();
                UILabel point = _my_team.FindChild("point").GetComponent<UILabel>();
                UILabel wins = _my_team.FindChild("wins").GetComponent<UILabel>();

                if (count > 0)
                {
                    ISFSObject mymember_info = my_team_info.GetSFSObject(i);
                    name1.text = mymember_info.GetUtfString("userRoleName");
                    head = _my_team.FindChild("head").GetComponent<UISprite>();
                    // warState 0 shows the member's avatar, and 1, 2 and 3 replace it with the
                    // win, fail and miss icons. Any other value keeps the previous sprite but
                    // still enables the head.
                    int myteam_warstate = mymember_info.GetInt("warState");
                    UnityEngine.Debug.Log(myteam_warstate);
                    switch (myteam_warstate)
                    {
                        case 0:
                            // avataId arrives as a string and is parsed with Convert.ToInt32,
                            // which throws FormatException for non-numeric text.
                            head.spriteName = _System.pubElemt.GetHeadName(Convert.ToInt32(mymember_info.GetUtfString("avataId")));
                            break;
                        case 1:
                            head.spriteName = "icon_win";
                            break;
                        case 2:
                            head.spriteName = "icon_fail";
                            break;
                        case 3:
                            head.spriteName = "icon_miss";
                            break;
                        default:
                            break;
                    }
                    head.enabled = true;
                    wins.text = "[c4730a]" + MutliLanguage.GetText("common_liangci_win", mymember_info.GetInt("winCount").ToString());
                    point.text = "[c4730a]" + MutliLanguage.GetText("qunxiong_text_jifen", mymember_info.GetInt("warExploit").ToString());
                    level.text = "Lv" + mymember_info.GetInt("userRoleLevel");
                }
                else
                {
                    head.enabled = false;
                    level.text = string.Empty;
                    name1.text = string.Empty;
                    point.text = string.Empty;
                    wins.text = string.Empty;
                }
                count--;
            }
        }

        //对手队伍
        bool isGameEnd=false;
        // teamWarState 3 blanks the opponent panel. Every other state fills it from the array on
        // the other side of Direction, using the same slot rules as the player's team.
        if (winformation1 == 3)
        {
            isGameEnd = true;
        }
        if (isGameEnd == false)
        {
            ISFSArray enemy_team_info;
            if (Direction == 1)
                enemy_team_info = result.GetSFSArray("passiveTeam");
            else
                enemy_team_info = result.GetSFSArray("activeTeam");
            count = enemy_team_info.Count;
            if (count > 0)
            {
                for (int i = 0; i < 3; i++)
                {
                    Transform _my_team = enemy_team.GetChild(i);
                    UISprite head = _my_team.FindChild("head").GetComponent<UISprite>();
                    UILabel level = _my_team.FindChild("level").GetComponent<UILabel>();
                    UILabel name1 = _my_team.FindChild("name1").GetComponent<UILabel>();
                    UILabel point = _my_team.FindChild("point").GetComponent<UILabel>();
                    UILabel wins = _my_team.FindChild("wins").GetComponent<UILabel>();

                    if (count > 0)
                    {
                        ISFSObject enemyteam_info = enemy_team_info.GetSFSObject(i);
                        name1.text = enemyteam_info.GetUtfString("userRoleName");
                        head = _my_team.FindChild("head").GetComponent<UISprite>();
                        int enemyteam_warstate = enemyteam_info.GetInt("warState");
                        switch (enemyteam_warstate)
                        {
                            case 0:
                                head.spriteName = _System.pubElemt.GetHeadName(Convert.ToInt32(enemyteam_info.GetUtfString("avataId")));

                                break;
                            case 1:
                                head.spriteName = "icon_win";
                                break;
                            case 2:
                                head.spriteName = "icon_fail";
                                break;
                            case 3:
                                head.spriteName = "icon_miss";
                                break;
                            default:
                                break;
                        }
                        head.enabled = true;
                        wins.text = "[c4730a]" + MutliLanguage.GetText("common_liangci_win", enemyteam_info.GetInt("winCount").ToString());
                        point.text = "[c4730a]" + MutliLanguage.GetText("qunxiong_text_jifen", enemyteam_info.GetInt("warExploit").ToString());
                        level.text = "Lv" + enemyteam_info.GetInt("userRoleLevel");
                    }
                    else
                    {
                        head.enabled = false;
                        level.text = string.Empty;
                        name1.text = string.Empty;
                        point.text = string.Empty;
                        wins.text = string.Empty;
                    }
                    count--;
                }
            }
        }
        else
        {
            //数据初始化
            for (int i = 0; i < 3; i++)
            {
                Transform _my_team = enemy_team.GetChild(i);
                UISprite head = _my_team.FindChild("head").GetComponent<UISprite>();

                head.enabled = false;

                _my_team.FindChild("wins").GetComponent<UILabel>().text = string.Empty;
                _my_team.FindChild("point").GetComponent<UILabel>().text = string.Empty;
                _my_team.FindChild("level").GetComponent<UILabel>().text = string.Empty;
                _my_team.FindChild("name1").GetComponent<UILabel>().text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Shows the remaining time once a second and restarts itself until the value reaches zero or
    /// goes below it.
    /// </summary>
    IEnumerator auidition_less_time()
    {

        // Checked before formatting, so the end text also appears when Set_ui starts this with a
        // value that is already zero.
        if (stageOneLeaveTime <= 0)
        {
            auidition_time.text = MutliLanguage.GetText("qunxiong_text_have_end");
            yield break;
        }
        auidition_time.text = int_to_time(stageOneLeaveTime,true);
        yield return new WaitForSeconds(1f);
        // The field is re-read after the wait. If Set_ui wrote a new value meanwhile, the
        // decrement applies to that value, and the new instance started next shows it.
        stageOneLeaveTime--;
        StartCoroutine(auidition_less_time());
    }

    /// <summary>
    /// Next-round countdown shown as minutes and seconds. On reaching zero it shows the ready text
    /// and calls _System.netWorld.SetLoading(true, false) once before it stops.
    /// </summary>
    IEnumerator round_less_time()
    {

        if (nextRoundLeaveTime <= 0)
        {
            round_time.text =  MutliLanguage.GetText("qunxiong_text_ready_to_fight");
            _System.netWorld.SetLoading(true,false);
            yield break;
        }

         round_time.text = int_to_time(nextRoundLeaveTime,false);
        yield return new WaitForSeconds(1f);
        nextRoundLeaveTime--;
        StartCoroutine(round_less_time());
    }


    /// <summary>
    /// Formats seconds as HH:MM:SS when hours is true, and otherwise as MM:SS with minutes not
    /// wrapped at 60. For 3725, the seconds part gives :05, 62 minutes mod 60 gives :02:05, and 1
    /// hour gives 01:02:05. With hours false the same value gives 62:05. Parts are only padded up
    /// to two digits, so larger hour or minute counts grow wider.
    /// </summary>
    private string int_to_time(int time,bool hours)
    {
        string times = string.Empty;
        int minirte = 0, second = 0;
        if (hours)
        {
            second=time % 60;
            if (second < 10)
            {
                times = ":0" + second.ToString();
            }
            else
            {
                times=":"+second.ToString();
            }
            minirte = time / 60;
            // second is reused here to hold the minutes within the hour.
            second = minirte % 60;
            if (second< 10)
            {
                times = ":0" + second.ToString()+times;
            }
            else
            {
                times=":"+second.ToString()+times;
            }
            minirte = time / 3600;
            if (minirte< 10)
            {
                times ="0"+ minirte+ times;
            }
            else
            {
                times=minirte+times;
            }
        }
        else 
        {
            minirte = time/ 60;
            if (minirte < 10)
            {
                times ="0"+minirte.ToString();
            }
            else
            {
                times=minirte.ToString();
            }
            minirte = time % 60;
            if (minirte < 10)
            {
                times=times+":0"+ minirte.ToString();
            }
            else
            {
                times=times+":"+minirte.ToString();
            }
        }
        return times;
    }

}
