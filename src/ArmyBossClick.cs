/*
 * Click handler placed on the legion boss panel's buttons that routes by the GameObject's name.
 * "yes" toggles offline auto-challenge, "gou" asks for confirmation before sending a new
 * auto-challenge setting, and any other name is broadcast as ClickEvent to the parent and all its
 * children, where ArmyBossCall handles it.
 */
using System.Collections.Generic;
using UnityEngine;
using Sfs2X.Entities.Data;

public class ArmyBossClick : MonoBehaviour
{
    private void OnClick()
    {
        string name = base.transform.name;
        if (name != null)
        {
            if (!(name == "yes"))
            {
                 if (name == "gou")
                {
                    SetAutoBoss();
                }
                 else
                {
                    // DontRequireReceiver keeps Unity from logging an error when no component has
                    // ClickEvent.
                    base.transform.parent.BroadcastMessage("ClickEvent", name, SendMessageOptions.DontRequireReceiver);
                }
                return;
            }
            this.auto_boss();
        }
    }

    /// <summary>
    /// Requests the opposite of the checkmark's current state. The request is stored in ClickTip's
    /// static fields and shown as a two-button tip, and this method does not change the checkmark
    /// itself. The two color codes go to the localized text lookup.
    /// </summary>
    private void SetAutoBoss()
    {
        SFSObject o = new SFSObject();
        UISprite gou = base.transform.GetComponent<UISprite>();
        bool auto;
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("color1", "[ff2222]");
        dic.Add("color2", "[00CC00]");
        if (gou.enabled)
        {
            auto = false;
            ClickTip.tipType = TipType.message;
            o.PutBool("auto", auto);
            ClickTip.o = o;
            ClickTip.message = "Auto.challengeLegionBoss";
            UISystemManager.uiManager.ShowTipManager.InitTip(MutliLanguage.GetText("legion_boss_text_cancel_auto_join_hint", dic), UISystemManager.uiManager.transform, eShowTipType.Two,28);
        }
        else
        {
            auto = true;
            
            ClickTip.tipType = TipType.message;
            o.PutBool("auto", auto);
            ClickTip.o = o;
            ClickTip.message = "Auto.challengeLegionBoss";
            UISystemManager.uiManager.ShowTipManager.InitTip(MutliLanguage.GetText("legion_boss_text_open_auto_join_hint", dic), UISystemManager.uiManager.transform, eShowTipType.Two, 28);
            
        }
    }

    private void auto_boss()
    {
        // Players with firstpayed set get a warning window instead of the toggle.
        if (Main_Info.firstpayed)
        {
            UISystemManager.uiManager.GetLoadWondows("Common/autoboss_warm", 0, 0);
            UIManager.isClickScreen = false;
        }
        else
        {
            // Refused while auto-challenge is on.
            if (MyArmyGroup.autoArmyboss)
            {
                UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("legion_boss_text_open_error_already_offline"), 2);
                
            }
            else
            {
                UISprite yes = base.transform.GetComponent<UISprite>();
                // Turning the sprite on sends the offline auto-challenge request. Turning it off
                // only clears the lock and the boss timer locally.
                if (!yes.enabled)
                {
                    yes.enabled = true;
                    UIManager.legiondboss_lock = false;
                    _System.netWorld.SendQuestionScenceInfo("LegionBoss.autoChallageLegionBoss", false, true);
                }
                else
                {
                    UIManager.legiondboss_lock = false;
                    UISystemManager.uiManager.legion_boss_time = 0;
                    yes.enabled = false;
                }
            }
        }
    }
}
