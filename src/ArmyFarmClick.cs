/*
 * Handles clicks on the legion farm UI buttons. One component sits on many buttons, and OnClick
 * picks the action from the GameObject's own name. Field actions find the plot number by reading
 * the ArmyFarmDrag.numid of the nearby "field" object, then hand that number to ArmyFarmManager.
 * Buttons that show a growing countdown also use the coroutine timer at the end: SetWaterCD starts
 * it, each tick updates the label once a second, and when it reaches zero the manager is told.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ArmyFarmClick : MonoBehaviour
{
    /// <summary>
    /// Label that SetWaterCdGo rewrites every second with the remaining time as hh:mm:ss.
    /// </summary>
    [SerializeField]
    private UILabel timegoing = null;
    [SerializeField]
    private ArmyFarmManager moth_receiver = null;
    /// <summary>
    /// Only OpenField reads this. When a warning text is set, false just shows the warning and true
    /// passes it to the manager's gold-open flow.
    /// </summary>
    public bool goldopen = false;
    private int lefttime = 0;
    /// <summary>
    /// -1 means no target, so Visit ignores the click. -2 makes Visit request the player's own
    /// legion farm info instead of visiting a member.
    /// </summary>
    public int userId = -1;//对方ID
    /// <summary>
    /// While this stays empty, OpenField does nothing at all.
    /// </summary>
    private string warmtip = string.Empty;
    public int serverId = -1;

    public void SetWarmtip(string tip)
    {
        warmtip = tip;
    }

    public void SetUserId(int id)
    {
        userId = id;
    }

    public void SetServerId(int id)
    {
        serverId = id;
    }

    /// <summary>
    /// Dispatch is on the object's name, so renaming a button in the scene silently drops it out of
    /// this switch.
    /// </summary>
    public void OnClick()
    {
        string name = transform.name;
        switch (name)
        {
            case "memberlist":
            case "btnseedbag":
                // Both list buttons pass their own name so the manager can tell which list to
                // show.
                moth_receiver.SendMessage("SetList", name);
                break;
            case "cost":
                OpenField();
                break;
            case "no":
                moth_receiver.SendMessage("ConfirmGrow", false);
                break;
            case "yes":
                moth_receiver.SendMessage("ConfirmGrow", true);
                break;
            case "get":
                GetPlant();
                break;
            case "btn_help":
                HelpPlant();
                break;
            case "btn_clear":
                ClearPlant();
                break;
            case "help":
                HelpBtn();
                break;
            case "speedup":
                SpeedUp();
                break;
            case "backArmy":
                _System.netWorld.SendQuestionScenceInfo("Legion.isInLegion", true, true);
                break;
            case "RoleHead":
            // Instantiated head entries keep the "(Clone)" suffix, so both forms are matched.
            case "RoleHead(Clone)":
                Visit();
                break;
            case "ding":
                OpenDing();
                break;
        }
    }

    //开启神农鼎
    private void OpenDing()
    {
        if (!ArmyFarmManager.isOpenShenNong)
        {
            Dictionary<string, string> replace = new Dictionary<string, string>();
            // Fills the "level" placeholder of the localized error text with the level at which
            // the cauldron opens.
            replace.Add("level", ArmyFarmManager.dingOpenLevel + "");
            UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("legion_farm_text_opending_error", replace), 2);
        }
        else
        {
            GodVesselManager.OpenUI(transform.parent.parent);
        }
    }

    //赊账开田
    private void OpenField()
    {
        Debug.Log("warmtip=" + warmtip);
        // Three outcomes: an empty tip does nothing; a tip without gold opening only shows the
        // tip; a tip with gold opening sends the tip and this plot's number to the manager.
        if (warmtip != string.Empty && !goldopen)
        {
            UISystemManager.uiManager.Load_Tx_Warming(warmtip, 2);
            return;
        }
        if (warmtip != string.Empty && goldopen)
        {
            // The plot number comes from the "field" object under the grandparent, whose
            // ArmyFarmDrag.numid identifies the plot; the other field actions use the same lookup.
            int fieldNum = transform.parent.parent.FindChild("field").GetComponent<ArmyFarmDrag>().numid;
            Debug.Log("fieldNum=" + fieldNum);
            moth_receiver.GoldOpenFieldWarm(warmtip, fieldNum);
        }
    }

    //采收作物
    private void GetPlant()
    {
        int fieldNum = transform.parent.parent.FindChild("field").GetComponent<ArmyFarmDrag>().numid;
        moth_receiver.GetPlant(fieldNum);
    }

    //铲除作物
    private void ClearPlant()
    {
        int fieldNum = transform.parent.parent.FindChild("field").GetComponent<ArmyFarmDrag>().numid;
        moth_receiver.ClearPlant(fieldNum);
    }

    //我帮助别人
    private void HelpPlant()
    {
        int fieldNum = transform.parent.parent.FindChild("field").GetComponent<ArmyFarmDrag>().numid;
        moth_receiver.HelpPlant(fieldNum);
    }

    //加速
    private void SpeedUp()
    {
        // This button sits one level deeper than the other field buttons, hence the extra parent.
        int fieldNum = transform.parent.parent.parent.FindChild("field").GetComponent<ArmyFarmDrag>().numid;
        moth_receiver.GetSpeedInfo(fieldNum);
    }

    //别人帮助我
    private void HelpBtn()
    {
        if (!ArmyFarmManager.IsselfUI)
        {
            int fieldNum = transform.parent.parent.FindChild("field").GetComponent<ArmyFarmDrag>().numid;
            moth_receiver.HelpMember(fieldNum);
        }
        else
        {
            // On the player's own farm no request is sent; this button is hidden and the clear and
            // help buttons next to it are shown instead.
            UISystemManager.uiManager.set_enable(transform, false, true);
            UISystemManager.uiManager.set_enable(transform.parent.FindChild("btn_clear"), true, true);
            UISystemManager.uiManager.set_enable(transform.parent.FindChild("btn_help"), true, true);
        }
    }

    //访问好友
    private void Visit()
    {
        if (userId == -1)
        {
            return;
        }
        // This is set before the -2 check, so the clicked head is stored both for the own-farm
        // request and for member visits.
        moth_receiver.ChooseTranTemp = transform;
        if (userId == -2)
        {
            _System.netWorld.SendQuestionScenceInfo("LegionFarm.getMyLegionInfo", false, true);
            return;
        }
        moth_receiver.SetVisit(userId, serverId);
        // After the visit is requested, hides the sprite on this head's "help" child.
        transform.FindChild("help").GetComponent<UISprite>().enabled = false;
    }

    private void SetMemberList()
    {
        // Swapping the tween's from.x and to.x makes each call slide the panel the other way. A
        // call made while the tween is still running is ignored, so the ends are never swapped
        // mid-motion.
        TweenPosition tweenPosition = transform.parent.GetComponent<TweenPosition>();
        if (tweenPosition.enabled)
            return;
        float from = tweenPosition.from.x;
        tweenPosition.from.x = tweenPosition.to.x;
        tweenPosition.to.x = from;
        tweenPosition.Reset();
        tweenPosition.enabled = true;
    }

    #region 计时器
    /// <summary>
    /// Every coroutine on this component is stopped first, so only one countdown chain runs per
    /// button.
    /// </summary>
    public void SetWaterCD(int time)
    {
        lefttime = time;
        CloseWaterTime();
        StartCoroutine("SetWaterCdGo");
    }

    public void CloseWaterTime()
    {
        // This stops the whole chain, since each tick is a new coroutine started by the previous
        // one.
        StopAllCoroutines();
    }

    private IEnumerator SetWaterCdGo()
    {
        // The label is written before the zero check, so the last tick shows 00:00:00 before the
        // manager is told the time is over.
        timegoing.text = int_to_time(lefttime);
        if (lefttime <= 0)
        {
            // The countdown label sits three levels below the object that holds "field".
            int fieldNum = transform.parent.parent.parent.FindChild("field").GetComponent<ArmyFarmDrag>().numid;
            moth_receiver.GrowingTimeOver(fieldNum);
            yield break;
        }
        yield return new WaitForSeconds(1);
        lefttime = lefttime - 1;
        // Each tick starts a fresh coroutine instead of looping. For example, SetWaterCD(3) shows
        // 00:00:03, 00:00:02, 00:00:01 and 00:00:00 over three seconds, then calls GrowingTimeOver
        // once.
        StartCoroutine(SetWaterCdGo());
    }

    /// <summary>
    /// With hours true the result is hh:mm:ss. For 3725: 3725%60=5 gives ":05"; 3725/60=62 and
    /// 62%60=2 gives ":02:05"; 3725/3600=1 gives "01:02:05". Hours are not capped, so 100 hours or
    /// more prints three digits.
    /// </summary>
    private string int_to_time(int time, bool hours = true)
    {
        string str = string.Empty;

        int minutes = 0;
        int seconds = 0;
        if (hours)
        {
            //从h,m,s
            seconds = time % 60;
            if (seconds < 10)
            {
                str = ":0" + seconds.ToString();
            }
            else
            {
                str = ":" + seconds.ToString();
            }

            minutes = time / 60;
            seconds = minutes % 60;
            if (seconds < 10)
            {
                str = ":0" + seconds.ToString() + str;
            }
            else
            {
                str = ":" + seconds.ToString() + str;
            }

            minutes = time / 3600;
            if (minutes < 10)
            {
                str = "0" + minutes + str;
            }
            else
            {
                str = "" + minutes + str;
            }
        }
        else
        {
            //从m,s
            minutes = time / 60;
            if (minutes < 10)
            {
                str = "0" + minutes.ToString();
            }
            else
            {
                str = minutes.ToString();
            }

            minutes = time % 60;
            if (minutes < 10)
            {
                str = str + ":0" + minutes.ToString();
            }
            else
            {
                str = str + ":" + minutes.ToString();
            }

        }
        return str;
    }
    #endregion

}
