/*
 * Drives the final-round screen from server data. Set_ui fills the rank board, round label, win
 * markers, update button and the two team panels, and restarts the round countdown only when none
 * is running. It also caches each rank entry's weak-buff texts in buffs so set_buff can show them
 * later in a popup that closes after three seconds. set_flower later updates only the flower
 * counts and crit bonus of both teams. The next-round seconds in nextRoundLeaveTime are shared
 * between Set_ui, which resets them, and round_less_time, which counts them down once per second.
 */
using UnityEngine;
using System.Collections;
using Sfs2X.Entities.Data;
using System;

public class QXZL_Final : MonoBehaviour 
{
    [SerializeField]
    private Transform rank;

    [SerializeField]
    private UILabel round_time;

    [SerializeField]
    private UILabel round;

    [SerializeField]
    private UISprite team1_win;

    [SerializeField]
    private UISprite team2_win;

    [SerializeField]
    private Transform my_team;

    [SerializeField]
    private Transform enemy_team;

    [SerializeField]
    private Transform update_atr;

    [SerializeField]
    private UIPanel buff_tran;

    [SerializeField]
    private UILabel buff_name;

    [SerializeField]
    private UILabel buff_tx;

    [SerializeField]
    private UILabel buff_info;

    /// <summary>
    /// Seconds until the next battle. Set_ui overwrites it and round_less_time decrements it each
    /// second, so a positive value also means a countdown is still running.
    /// </summary>
    private int nextRoundLeaveTime;

    private bool timeisgo = false;

    //buff信息保存位置 name 描述 效果
    public string[][] buffs = new string[3][];

    public static bool flower = false;

	/// <summary>
	/// Reads the whole final-round state from the server object. Rank entry i goes to the rank
	/// child named (i + 1) and to buffs[i]; activeTeam fills my_team and passiveTeam fills
	/// enemy_team.
	/// </summary>
	public void Set_ui ( ISFSObject result ) 
    {
        flower = false;
        //rankInfo
        //nowRound
        //isGaveFlower
        //teamWarState
        //isCanUpdateData
        //nextBattleLeaveTime
        //activeTeam
        //passiveTeam
        //weakBuff
        ISFSArray rank_array = result.GetSFSArray("rankInfo");
        int num = rank_array.Count;

        round.text = MutliLanguage.GetText("qunxiong_text_juezhan_rount", result.GetInt("nowRound").ToString());

        bool isGaveFlower = result.GetBool("isGaveFlower");

        // State 0 hides both win sprites, 1 and 3 show team1_win, and 2 shows team2_win. Any other
        // value leaves both sprites as they were.
        int teamWarState = result.GetInt("teamWarState");
        switch (teamWarState)
        {
            case 0:
                {
                    team1_win.enabled = false;
                    team2_win.enabled = false;
                }
                break;
            case 1:
                {
                    team1_win.enabled = true;
                    team2_win.enabled = false;
                }
                break;
            case 2:
                {
                    team1_win.enabled = false;
                    team2_win.enabled = true;
                }
                break;
            case 3:
                {
                    team1_win.enabled = true;
                    team2_win.enabled = false;
                }
                break;
        }

        bool isCanUpdateData = result.GetBool("isCanUpdateData");
        if (isCanUpdateData)
        {
            UISystemManager.uiManager.set_enable(update_atr, true, true);
        }
        else
        {
            UISystemManager.uiManager.set_enable(update_atr, false, true);
        }

        // This check must run before the new time is read. If the old value is still positive, a
        // countdown coroutine is already ticking and will pick up the new value, so starting a
        // second one would make it tick twice per second.
        if (nextRoundLeaveTime > 0)
        {
            timeisgo = true;
        }
        else
        {
            timeisgo = false;
        }

        nextRoundLeaveTime = result.GetInt("nextBattleLeaveTime");
        if (!timeisgo)
        {
            StartCoroutine(round_less_time());
        }

        // The rank children are looked up by name "1", "2", …, so entry 0 maps to child "1".
        for (int i = 0; i < num; i++)
        {
            ISFSObject rank_info = rank_array.GetSFSObject(i);


            Transform pai = rank.FindChild((i + 1).ToString());
            pai.FindChild("point").GetComponent<UILabel>().text = "[ff2222]"+MutliLanguage.GetText("qunxiong_text_total_jifen") + rank_info.GetInt("totalWarExploit");
            //拿最高分
            bool isLeading = rank_info.GetBool("isLeading");
            UISprite first = pai.FindChild("first").GetComponent<UISprite>();
            if (isLeading)
            {
                first.enabled = true;
            }
            else
            {
                first.enabled = false;
            }

            ISFSArray name_array = rank_info.GetSFSArray("list");
            int nn = name_array.Count;

            // Only the first nn name labels are written. Labels beyond the list length keep
            // whatever text they had before.
            for (int l = 0; l < nn; l++)
            {
                pai.FindChild("name" + (l + 1)).GetComponent<UILabel>().text = name_array.GetSFSObject(l).GetUtfString("userRoleName");
            }

            //buff

            ISFSObject buff_object = rank_info.GetSFSObject("weakBuff");
            int buff_lv = buff_object.GetInt("buffLevel");
            // A positive buffLevel shows the buff icon with a count, for example level 2 shows
            // "X2". Zero or less hides the icon and clears the count.
            if (buff_lv > 0)
            {
                UISystemManager.uiManager.set_enable(pai.FindChild("buff"), true, true);
                pai.FindChild("buff_num").GetComponent<UILabel>().text = "X" + buff_lv;
            }
            else
            {
                UISystemManager.uiManager.set_enable(pai.FindChild("buff"), false, true);
                pai.FindChild("buff_num").GetComponent<UILabel>().text = string.Empty;
            }
            //保存
            buffs[i] = new string[3];
            // Slot 0 holds the name, slot 1 the effect and slot 2 the description. set_buff reads
            // them back in this order.
            buffs[i][0] = buff_object.GetUtfString("name");
            buffs[i][1] = buff_object.GetUtfString("effect");
            buffs[i][2] = buff_object.GetUtfString("desc");

        }
        ISFSObject my = result.GetSFSObject("activeTeam");
        ISFSObject enemy = result.GetSFSObject("passiveTeam");
        set_team_info(my, my_team, isGaveFlower);
        set_team_info(enemy, enemy_team, isGaveFlower);

	}

    /// <summary>
    /// Fills one team panel. When the player has not given a flower yet, the give_flower button is
    /// shown and its QXZL_click gets the teamId to send. The crit bonus is shown multiplied by 100,
    /// so 0.15 is passed as "15".
    /// </summary>
    private void set_team_info (ISFSObject result, Transform tran, bool isGaveFlower)
    {
        tran.FindChild("flowers").GetComponent<UILabel>().text = "[FFF200]" + MutliLanguage.GetText("qunxiong_text_xianhua_count") + result.GetInt("flowerCount");
        tran.FindChild("effect").GetComponent<UILabel>().text = "[00CC00]" + MutliLanguage.GetText("qunxiong_text_xianhua_effect", (result.GetDouble("criticalAdditional") * 100).ToString());
        tran.FindChild("teamname").GetComponent<UILabel>().text = result.GetUtfString("teamName");

        Transform flower = tran.FindChild("give_flower");


        // Once a flower has been given, the button is hidden on both panels, because both calls
        // receive the same flag.
        if (isGaveFlower)
            UISystemManager.uiManager.set_enable(flower, false, true);
        else
        {
            UISystemManager.uiManager.set_enable(flower, true, true);
            flower.GetComponent<QXZL_click>().zan_memberId = result.GetInt("teamId");
        }


        //head state
        ISFSArray person_array = result.GetSFSArray("list");
        
        int num = person_array.Count;
        UnityEngine.Debug.Log(num);
        
        // There are always three member slots. num counts down each pass, so with two members i=0
        // and i=1 are filled and slot 3 is cleared.
        for(int i = 0;i<3;i++)
        {
            Transform per = tran.FindChild((i + 1).ToString());
            UISprite head = per.FindChild("head").GetComponent<UISprite>();
            UILabel level = per.FindChild("level").GetComponent<UILabel>();
            UILabel user_name = per.FindChild("name1").GetComponent<UILabel>();
            UILabel point = per.FindChild("point").GetComponent<UILabel>();
            UILabel win_num = per.FindChild("wins").GetComponent<UILabel>();
            
            if (num > 0)
            {
                ISFSObject info = person_array.GetSFSObject(i);

                // warState 0 shows the member's avatar, and 1, 2 and 3 show fixed win, fail and
                // miss icons. Any other value keeps the previous sprite.
                switch (info.GetInt("warState"))
                {
                    case 0:
                        head.spriteName = _System.pubElemt.GetHeadName(Convert.ToInt32(info.GetUtfString("avataId")));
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

                }

                head.enabled = true;
                win_num.text = "[c4730a]" + info.GetInt("winCount") + MutliLanguage.GetText("qxzl_final_win");
                point.text = "[c4730a]"+MutliLanguage.GetText("qxzl_final_point") + info.GetInt("warExploit");
                level.text = "Lv" +info.GetInt("userRoleLevel");
                user_name.text = info.GetUtfString("userRoleName");
            }
            else
            {
                head.enabled = false;
                level.text = string.Empty;
                user_name.text = string.Empty;
                point.text = string.Empty;
                win_num.text = string.Empty;
            }
            //本次循环结束 人数--
            num--;
        }
    }

    /// <summary>
    /// Ticks once per second by starting a fresh copy of itself after each wait. At zero or below
    /// it shows the ready text, calls SetLoading(true, false) and stops.
    /// </summary>
    private IEnumerator round_less_time ()
    {
        if (nextRoundLeaveTime <= 0)
        {
            round_time.text = MutliLanguage.GetText("qxzl_final_battleready");//准备开战
            UnityEngine.Debug.Log("asf");
            _System.netWorld.SetLoading(true, false);
            yield break;
        }
        // Uses minutes:seconds format, so 125 seconds shows as "02:05".
        round_time.text = int_to_time(nextRoundLeaveTime,false);
        yield return new WaitForSeconds(1);
        nextRoundLeaveTime--;
        StartCoroutine(round_less_time());
    }

    /// <summary>
    /// Formats seconds as "mm:ss", or as "hh:mm:ss" when hours is true. For example, 3725 with
    /// hours gives seconds 5, then minutes 62 % 60 = 2, then hours 1, which is "01:02:05".
    /// </summary>
    private string int_to_time(int time,bool hours)
    {
        string result = string.Empty;
        int more=0;
        int less=0;
        if (hours)
        {
            less = time % 60;
            if (less < 10)
            {
                result = ":0" + less;
            }
            else
            {
                result = ":" + less;
            }
            // The minutes field wraps at 60 here, and the hours are computed separately from the
            // full total.
            more = time / 60;
            less = more % 60;
          
            if (less < 10)
            {
  
                result = ":0" + less + result;
            }
            else
            {
                result = ":" + less + result;
            }
            more = time / 3600;
  
            if (more < 10)
            {
                result = "0" + more + result;
            }
            else
            {
                result = more + result;
            }
        }
        else
        {
            // In the short format, minutes do not wrap, so 3725 seconds gives "62:05".
            more = time / 60;
            if (more < 10)
            {
                result = "0" + more;
            }
            else
            {
                result = more.ToString();
            }
            less = time % 60;
            if (less < 10)
            {
                result = result + ":0" + less;
            }
            else
            {
                result = result + ":" + less;
            }
        }

        return result;
    }

    /// <summary>
    /// The coroutine is started by name so that StopCoroutine with the same name can cancel a popup
    /// that is still open. A new click therefore restarts the three-second timer.
    /// </summary>
    public void setBuff(string num)
    {
        this.StopCoroutine("set_buff");
        this.StartCoroutine("set_buff", num);
    }

    public IEnumerator set_buff(string num)
    {
        // The argument is a 1-based rank name such as "2", which becomes buffs[1]. It must be a
        // number, and that slot must have been filled by Set_ui.
        int _num = Convert.ToInt32(num)-1;
        buff_name.text = buffs[_num][0];
        buff_tx.text = buffs[_num][1];
        buff_info.text = "[6C6C6C]"+buffs[_num][2];
        buff_tran.enabled = true;
        yield return new WaitForSeconds(3);
        buff_tran.enabled = false;
    }

    /// <summary>
    /// Updates only the flower and crit labels of both teams after a flower is given. The crit
    /// value is multiplied by 100 and shown with a "%" sign, so 0.2 shows as "20%".
    /// </summary>
    public void set_flower (ISFSObject result)
    {
        int myflower = result.GetInt("activeFlowerCount");
        double mycrit = result.GetDouble("activeCriticalAdditional");
        int enemyflower = result.GetInt("passiveFlowerCount");
        double enemycrit = result.GetDouble("passiveCriticalAdditional");

        my_team.FindChild("flowers").GetComponent<UILabel>().text = "[FFF200]" + MutliLanguage.GetText("qxzl_final_flower") + myflower;
        my_team.FindChild("effect").GetComponent<UILabel>().text = "[00CC00]" + MutliLanguage.GetText("qxzl_final_Cri") + mycrit * 100 + "%";

        enemy_team.FindChild("flowers").GetComponent<UILabel>().text = "[FFF200]" + MutliLanguage.GetText("qxzl_final_flower") + enemyflower;
        enemy_team.FindChild("effect").GetComponent<UILabel>().text = "[00CC00]" + MutliLanguage.GetText("qxzl_final_Cri") + enemycrit * 100 + "%";
    }
}
