/*
 * Routes NGUI click messages from the login-reward panels by the clicked object's own name. It
 * handles closing, showing or hiding the lvbu preview, and day claims that send
 * User.getKeepLoginReward. Before each claim request it stores the clicked item on the owning
 * panel: Continuous_log_sp for btn_get, Continuous_log_in otherwise.
 */
using UnityEngine;
using System;
using Sfs2X.Requests;
using Sfs2X.Entities.Data;

public class Continuous_Click : MonoBehaviour {

    void OnClick()
    {

        var name = transform.name;
        switch (name)
        {
            case "close":
                Destroy(transform.parent.gameObject);
                // Gives screen clicks back, since both login panels clear this flag in Awake.
                UIManager.isClickScreen = true;
                break;
            case "btn_get":
                // The button's parent item is named by its day number, and the panel component
                // sits three levels above the button.
                var cn_log_sp = transform.parent.parent.parent.GetComponent<Continuous_log_sp>();
                cn_log_sp.click_transfrom = transform.parent;
                var day_sp = transform.parent.name;
                var int_day_sp = Convert.ToInt32(day_sp);
                SFSObject objSp = new SFSObject();
                objSp.PutInt("day", int_day_sp);
                _System.netWorld.Sendqestion("User.getKeepLoginReward", objSp);
                break;
            case "lvbu":
                Debug.Log("in");
                UISystemManager.uiManager.set_enable(transform.parent.parent.parent.FindChild("lvbu"), true);
                break;
            case "closelvbu":
                Debug.Log("in");
                UISystemManager.uiManager.set_enable(transform.parent, false);
                break;
            default:
                // Any other name is read as the day itself, so an object named 3 sends day 3;
                // Convert.ToInt32 throws on a name that isn't numeric.
                var cn_log_in = transform.parent.parent.GetComponent<Continuous_log_in>();
                cn_log_in.click_transfrom = transform;
                var int_day = Convert.ToInt32(name);
                SFSObject obj = new SFSObject();
                obj.PutInt("day", int_day);
                _System.netWorld.Sendqestion("User.getKeepLoginReward", obj);
                break;
        }
    }
}
