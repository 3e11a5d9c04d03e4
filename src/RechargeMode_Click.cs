/*
 * Handles clicks in the consume-activity panel. Close destroys the panel. Any other button sends
 * Activities.getConsumeActivityReward, using its numeric name as rewardType.
 */
using UnityEngine;
using System;
using Sfs2X.Requests;
using Sfs2X.Entities.Data;

public class RechargeMode_Click : MonoBehaviour {

    void OnClick()
    {

        var name = transform.name;
        switch (name)
        {
            case "close":
                // If the panel was opened through the recharge_mode jump, closing only clears that
                // marker; otherwise it requests User.mainData before closing.
                if (UISystemManager.uiManager.jump_ui == "recharge_mode")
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
                
                var obj = new SFSObject();
                // Button names must be integers, or Convert.ToInt32 throws.
                var int_type = Convert.ToInt32(name);
                obj.PutInt("rewardType", int_type);
                _System.netWorld.Sendqestion("Activities.getConsumeActivityReward", obj);
                break;
        }
    }

}
