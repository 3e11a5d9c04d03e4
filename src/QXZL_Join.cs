/*
 * Shows the entry screen. Set_info sets the winner country sprite, the six winner seats with their
 * rewards, the reward tips, the join or update button pair and a countdown of reward time left.
 * Clicking seat N (through QXZL_click) calls Show_box(N), which shows the reward stored in
 * reward_boxs[N-1] and hides it after two seconds. Both timers are started by name so they can be
 * stopped and restarted without running twice.
 */
using UnityEngine;
using System.Collections;
using Sfs2X.Entities.Data;
using System;

public class QXZL_Join : MonoBehaviour 
{
    [SerializeField]
    private UILabel info;

    [SerializeField]
    private UISprite win_country;

    [SerializeField]
    private UILabel buff;

    [SerializeField]
    private UILabel time;

    [SerializeField]
    private Transform btn_join;

    [SerializeField]
    private Transform btn_update;

    [SerializeField]
    private Transform Reward_box;

    [SerializeField]
    private UILabel time_label;

    /// <summary>
    /// Seconds of reward time left. Set_info sets it and buff_time counts it down.
    /// </summary>
    private int less_time;

    [SerializeField]
    private UILabel[] winner_names = new UILabel[6];

    /// <summary>
    /// Reward text for seats 1–6 by zero-based index. Set_info fills it and Show_box reads it.
    /// </summary>
    public string[] reward_boxs = new string[6];

    /// <summary>
    /// Every call stops the previous countdown before deciding whether to start a new one, so
    /// calling it repeatedly leaves at most one countdown running.
    /// </summary>
    public void Set_info ( ISFSObject result ) 
    {
        info.text = result.GetUtfString("msg");

        int winner = result.GetInt("winnerContryId");

        // Country ids 1–3 select a sprite. Any other id hides the sprite.
        switch (winner)
        {
            case 1:
                win_country.spriteName = "shu";
                win_country.enabled = true;
                break;
            case 2:
                win_country.spriteName = "wei";
                win_country.enabled = true;
                break;
            case 3:
                win_country.spriteName = "wu";
                win_country.enabled = true;
                break;
            default: 
                win_country.enabled = false;
                break;
        }

        bool have_winner = result.ContainsKey("winnerUserList");
        UnityEngine.Debug.Log(have_winner);
        if (have_winner)
        {
            ISFSArray info_array = result.GetSFSArray("winnerUserList");
            UnityEngine.Debug.Log(info_array.Count);
            int num = info_array.Count;
            for (int i = 0; i < num; i++)
            {
                ISFSObject info = info_array.GetSFSObject(i);
                string name = info.GetUtfString("userRoleName");
                UnityEngine.Debug.Log(name);
                // Seats with an empty name keep their previous label, but their reward is still
                // stored.
                if (name != string.Empty)
                {
                    winner_names[i].text = info.GetUtfString("title") + "\n" + name;
                }
                string reward = info.GetUtfString("toolReward");
                reward_boxs[i] = reward;
                
            }
        }
        else
        {
            // With no winner list, every seat shows a localized placeholder keyed by its 1-based
            // seat number.
            for (int i = 0; i < winner_names.Length; i++)
            {
                winner_names[i].text = MutliLanguage.GetText("qunxiong_label_seat_" + (i + 1));
            }
        }
        buff.text = result.GetUtfString("rewardTips");

        less_time = result.GetInt("rewardLastLeaveTime");
        UnityEngine.Debug.Log(less_time);

        bool join = result.GetBool("isInEnroll");

        Change_btn(join);
        // This is a string-based stop, which only cancels coroutines that were started by name, as
        // buff_time is here.
        this.StopCoroutine("buff_time");
        if (less_time > 0)
        {
            time.enabled = true;
           time_label.enabled = true;
            this.StartCoroutine("buff_time");
        }
        else
        {
            time.enabled = false;
            time_label.enabled = false;
        }
    }

    /// <summary>
    /// Turns each space into a line break, so "a b" becomes "a\nb".
    /// </summary>
    private string reward_to_des (string des)
    {
        string result = string.Empty;

        result = des.Replace(" ", "\n");

        return result;
    }

    /// <summary>
    /// Shows exactly one of the two buttons. Once enrolled, the join button is hidden and the
    /// update button is shown.
    /// </summary>
    public void Change_btn (bool join)
    {
        if (join)
        {
            UISystemManager.uiManager.set_enable(btn_join, false, true);
            UISystemManager.uiManager.set_enable(btn_update, true, true);
        }
        else
        {
            UISystemManager.uiManager.set_enable(btn_join, true, true);
            UISystemManager.uiManager.set_enable(btn_update, false, true);
        }
    }

    /// <summary>
    /// Counts down once per second in hh:mm:ss form. It stops at exactly zero and then shows a
    /// fixed ended text.
    /// </summary>
    private IEnumerator buff_time ()
    {
        if (less_time == 0)
        {
            time.text = "已結束";
            yield break;
        }
        time.text = int_to_time(less_time,true);
        yield return new WaitForSeconds(1);
        less_time--;
        this.StartCoroutine("buff_time");
    }

    /// <summary>
    /// Uses the same formatting as in QXZL_Final. With hours=true, 3725 gives "01:02:05".
    /// </summary>
    private string int_to_time(int time, bool hours)
    {
        string result = string.Empty;
        int more = 0;
        int less = 0;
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
    /// num is 1-based and comes from the clicked seat's name, so seat 3 shows reward_boxs[2].
    /// Restarting warm_box means every click gives the box a full two seconds.
    /// </summary>
    public void Show_box(int num)
    {
        Reward_box.FindChild("item").GetComponent<UILabel>().text = reward_boxs[num-1];
        Reward_box.FindChild("name").GetComponent<UILabel>().text = string.Empty;
        UISystemManager.uiManager.set_enable(Reward_box, true, false);
        this.StopCoroutine("warm_box");
        this.StartCoroutine("warm_box");
    }

    private IEnumerator warm_box()
    {
        yield return new WaitForSeconds(2);
        UISystemManager.uiManager.set_enable(Reward_box, false, false);
    }

}
