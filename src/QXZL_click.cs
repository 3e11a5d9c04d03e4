/*
 * Handles clicks for all buttons on the event screens. OnClick picks the action from the clicked
 * object's own name: it sends server requests, toggles a shared battle-report checkbox, or
 * forwards to QXZL_Join, QXZL_Final or QXZL_Audition_Over found by walking the parent chain or the
 * UI manager's children. zan_memberId is set from outside, for example by
 * QXZL_Final.set_team_info, and is sent with vote and flower requests.
 */
using UnityEngine;
using System;
using Sfs2X.Entities.Data;
using System.Collections.Generic;

public class QXZL_click : MonoBehaviour
{
    /// <summary>
    /// Static so the checkbox state is kept across screens. state_to copies it onto a newly started
    /// "gou" sprite.
    /// </summary>
    public static bool battle_report = false;

    private static Dictionary<string, int> vq;

    /// <summary>
    /// The id sent with a vote or flower request. It stays 0 unless another component sets it.
    /// </summary>
    public int zan_memberId = 0;

    #region click
    /// <summary>
    /// The GameObject name is the command. Names "1"–"6" are seat buttons, and any name not listed
    /// does nothing.
    /// </summary>
    void OnClick()
    {

        string _name = transform.name;
        switch (_name)
        {
            case "1":
            case "2":
            case "3":
            case "4":
            case "5":
            case "6":
                haixuan_join_box(_name);
                break;
            case "join":
                _System.netWorld.SendQuestionScenceInfo("CampTeamWar.applyCampTeamWarEnroll", false, true);
                break;
            case "update_atribilite":
            case "Update":
                _System.netWorld.SendQuestionScenceInfo("CampTeamWar.updateMyCampTeamWarUserRoleData", false, true);
                break;
            case "gou":
                change_battlereport();
                break;
            case "close":
                ClickClose();
                break;
            case "zan":
                gei_zan();
                break;
            case "give_flower":
                get_flower();
                break;
            case "buff":
                buff_set();
                break;
        }
    }
    #endregion

    #region buff_name

    /// <summary>
    /// Checks for a QXZL_Final panel first and QXZL_Audition_Over second. The parent's name, such
    /// as "2", is passed as the 1-based buff index.
    /// </summary>
    private void buff_set ()
    {
        Transform solve1 = UISystemManager.uiManager.transform.FindChild("QXZL_Final");
        if (solve1 != null)
        {
            solve1.GetComponent<QXZL_Final>().setBuff(transform.parent.name);
            return;
        }

        Transform solve2 = UISystemManager.uiManager.transform.FindChild("QXZL_Audition_Over");
        if (solve2 != null)
        {
            solve2.GetComponent<QXZL_Audition_Over>().setBuff(transform.parent.name);
        }

    }


    #endregion

    /// <summary>
    /// Assumes the QXZL_Join component is three parents up from the button.
    /// </summary>
    private void haixuan_join_box(string num)
    {
        int num_value = Convert.ToInt32(num);
        transform.parent.parent.parent.GetComponent<QXZL_Join>().Show_box(num_value);
    }

    void Start()
    {
        state_to();
    }

    /// <summary>
    /// Only the "gou" checkbox does anything here. It shows its sprite when battle_report is
    /// already true.
    /// </summary>
    private void state_to ()
    {
        if (transform.name != "gou")
        {
            return;
        }
        UISprite sprite_gou = this.GetComponent<UISprite>();

        if (battle_report)
        {
            sprite_gou.enabled = true;

            battle_report = true;
        }
        else
        {
            sprite_gou.enabled = false;
            battle_report = false;
        }
    }

    /// <summary>
    /// Flips the checkbox using the sprite's current visibility and keeps battle_report in step
    /// with it.
    /// </summary>
    private void change_battlereport()
    {
        UISprite sprite_gou = this.GetComponent<UISprite>();
        bool a = sprite_gou.enabled;
        if (a)
        {
            sprite_gou.enabled = false;
            battle_report = false;
        }
        else
        {
            sprite_gou.enabled = true;
            battle_report = true;
        }

    }

    #region result

    /// <summary>
    /// If the screen was opened through the "qxzl" jump, it clears the jump and requests the
    /// activity list with type 1. Otherwise it goes back to main data.
    /// </summary>
    private void ClickClose()
    {
        if (UISystemManager.uiManager.jump_ui == "qxzl")
        {
            UISystemManager.uiManager.jump_ui = string.Empty;
            SFSObject args = new SFSObject();
            args.PutInt("type", 1);
            _System.netWorld.Sendqestion("Activities.getActivitiesList", args, true);
        }
        else
        {
            _System.netWorld.SendQuestionScenceInfo("User.mainData", true, true);
        }
    }

    private void gei_zan()
    {
        QXZL_Audition_Over haixuan = transform.parent.parent.parent.GetComponent<QXZL_Audition_Over>();
        // Once my_bingo is 3 or more, a warning is shown for 2 and no vote is sent.
        if (haixuan.my_bingo > 2)
        {
            UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("qunxiong_text_hint_max_zan"), 2);
            return;
        }
        SFSObject args = new SFSObject();
        args.PutInt("campTeamWarInfoId", zan_memberId);
        _System.netWorld.Sendqestion("CampTeamWar.supportCampTeamWarStageOnePlayer", args, false);

    }

    /// <summary>
    /// 赠送鲜花
    /// </summary>
    private void get_flower ()
    {
        // Sends zan_memberId, which QXZL_Final set to the team's teamId.
        SFSObject args = new SFSObject();
        args.PutInt("teamId", zan_memberId);
        _System.netWorld.Sendqestion("CampTeamWar.giveFlowerCampTeamWarStageTwo", args, false);
    }

    #endregion
}
