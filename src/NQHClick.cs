/*
 * Routes clicks on an equipment panel's buttons by the clicked object's name. Paging and the main
 * action go to the linked NQHManager through SendMessage, option buttons move a selection marker,
 * and the reset buttons call the panel found through sbfUI.nqh_ui. Each button carries its own
 * copy of this component, and chooseValue passes the picked value from one copy to another.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NQHClick : MonoBehaviour
{
    [SerializeField]
    private NQHManager mothen_tran;
    /// <summary>
    /// On option buttons this holds the value to pick; on the yes button it starts empty and is set
    /// by the last option clicked.
    /// </summary>
    public string chooseValueName = String.Empty;


    public void OnClick()
    {
        string _name = transform.name;
        // Dispatch is on the GameObject name, so renaming a button changes what it does; names
        // with no case do nothing.
        switch (_name)
        {
            case "btn_next":
                // SendMessage calls the named method on every component of the NQHManager's
                // object.
                mothen_tran.SendMessage("next_equip");
                break;
            case "btn_prey":
                mothen_tran.SendMessage("prey_equip");
                break;
            case "0":
            case "1":
            case "2":
            case "3":
            case "4":
            case "5":
                chooseValue();
                break;
            case "yes":
                mothen_tran.SendMessage("SendChooseValue", chooseValueName);
                break;
            case "btn_qh":
                mothen_tran.SendMessage("QHEvent");
                break;
            case "onekey_qh":
                SetOneKey();
                break;
            case "closeNewEquiplUI":
                /*这个界面的父亲对象不存在这个脚本，所以直接返回到上层*/
                UISystemManager.uiManager.sbfUI.nqh_ui().SetChooseValueUI();
                // SetChooseValueUI runs before the grandparent is destroyed.
                Destroy(transform.parent.parent.gameObject);
                break;
            case "Reset":
                UISystemManager.uiManager.sbfUI.nqh_ui().SendResetUI();
                break;
            case "noreset":
                Destroy(transform.parent.gameObject);
                break;
            case "yesreset":
                UISystemManager.uiManager.sbfUI.nqh_ui().RestInfo();
                Destroy(transform.parent.gameObject);
                break;

        }
    }
    void chooseValue()
    {
        /*选择框*/
        Transform choose_t = transform.parent.parent.FindChild("choose");
        // The marker sits beside the option's parent, so the parent's offset is added to the
        // option's own.
        choose_t.localPosition = transform.localPosition + transform.parent.localPosition;
        choose_t.GetComponent<UISprite>().enabled = true;
        Transform confim = transform.parent.parent.FindChild("yes");
        confim.GetComponent<NQHClick>().chooseValueName = chooseValueName;
    }
    ////开启关闭一键强化
    void SetOneKey()
    {
        UISprite _spr = GetComponent<UISprite>();
        // The sprite's enabled state is the toggle: it flips, and onekeyQH is set to match.
        if (!_spr.enabled)
        {
            _spr.enabled = true;
            UISystemManager.uiManager.sbfUI.nqh_ui().onekeyQH = true;
        }
        else
        {
            _spr.enabled = false;
            UISystemManager.uiManager.sbfUI.nqh_ui().onekeyQH = false;
        }
    }

    /// <summary>
    /// Maps the eleven attribute keys to 0 to 10, in the same order as equip_fm_type in JXManager.
    /// </summary>
    private static Dictionary<String, Int32> zn = new Dictionary<String, Int32>()
    {
        {"hitPoint",0},
		{"attack",1},
        {"defense",2},
        {"power",3},
        {"command",4},
		{"intelligence",5},
		{"hitRate",6},
		{"critRate",7},
		{"dodgeRate",8},
		{"fight",9},
		{"fight_speed",10},
    };
	
}
