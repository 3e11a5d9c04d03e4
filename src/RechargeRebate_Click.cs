/*
 * Handles clicks in the recharge rebate panel. Close destroys the panel. Any other button sends
 * Activities.getRechargeActivityReward, using its numeric name as rewardType.
 */
using UnityEngine;
using System;
using Sfs2X.Requests;
using Sfs2X.Entities.Data;

public class RechargeRebate_Click : MonoBehaviour {

    void OnClick()
    {

        var name = transform.name;
        switch (name)
        {
            case "close":
                // If opened through the recharge_rebate jump, closing only clears that marker;
                // otherwise it requests User.mainData before closing.
                if (UISystemManager.uiManager.jump_ui == "recharge_rebate")
                {
                    UISystemManager.uiManager.jump_ui = string.Empty;
                    Destroy(transform.parent.gameObject);

                }
                else
                {
                    _System.netWorld.SendQuestionScenceInfo("User.mainData", true, true);
                    Destroy(transform.parent.gameObject);
                }
                break;
            default:
                SFSObject obj = new SFSObject();
                var int_type = Convert.ToInt32(name);
                obj.PutInt("rewardType", int_type);
                _System.netWorld.Sendqestion("Activities.getRechargeActivityReward", obj);
                break;
        }
    }
}
