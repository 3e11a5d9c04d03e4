/*
 * Handles clicks on the activity screen's buttons, choosing what to do from the clicked object's
 * own name. Each name leads to one of a few actions: a server request, a window load, a payment, a
 * navigation jump, or destroying the enclosing panel. Several cases set the shared
 * `UISystemManager.uiManager.jump_ui` value before they send a request, and "back" and
 * "recharge_back" read that value. Buttons named "1", "4" and "6" go a different way: their
 * "action" label text is mapped to a number by `case_type`, and `Feast` then acts on that number.
 */
using UnityEngine;
using Sfs2X.Entities.Data;

public class Activity_Click : MonoBehaviour {
    void Start() {

    }

    void Update() {

    }

    /// <summary>
    /// The switch matches on `transform.name`, so renaming a button in the scene disconnects it
    /// from its action, and a name with no matching case does nothing.
    /// </summary>
    void OnClick() {
        string name = transform.name;
        string tx = string.Empty;
        // `UI_manager_script` is the same reference as `UISystemManager.uiManager`; the cases
        // below use both forms.
        UIManager UI_manager_script = UISystemManager.uiManager;
        switch (name) {
            case "close":
                _System.netWorld.SendQuestionScenceInfo("User.mainData", true, true);
                break;
            case "back":
                // `jump_to_ui` is called only when `jump_ui` is "main", but the parent panel is
                // destroyed either way.
                if (UISystemManager.uiManager.jump_ui == "main") {
                    UISystemManager.uiManager.jump_to_ui(jump_type.MAIN, jump_from.None);
                }
                // Unity defers `Destroy` until the end of the frame, so destroying the parent,
                // which also destroys this component, does not cut off the rest of this call.
                Destroy(transform.parent.gameObject);
                break;
            case "recharge_back":
                if (UISystemManager.uiManager.jump_ui == "main") {
                    _System.netWorld.SendQuestionScenceInfo("User.mainData", true, true);
                }
                Destroy(transform.parent.gameObject);
                break;
            case "1":
            case "4":
            case "6":
                // The behaviour depends on the label's displayed text. That text must exactly
                // match one of the localized strings `case_type` checks, or the result is 0 and
                // `Feast` does nothing.
                tx = transform.FindChild("action").GetComponent<UILabel>().text;
                Feast(case_type(tx));
                break;
            case "2":
            case "8":
                // `jump_ui` is written before the request goes out. `Activity_Manager.Start`
                // resets it to empty.
                UISystemManager.uiManager.jump_ui = "world_boss";
                _System.netWorld.SendQuestionScenceInfo("WorldBoss.getWorldBossActivityIntro", true, true);
                break;
            case "3":
                StartCoroutine(UISystemManager.uiManager.JumpToUI("YZ", "SmartEarn"));
                break;
            case "5":
                UISystemManager.uiManager.jump_ui = "activity";
                _System.netWorld.SendQuestionScenceInfo("Challenge.challengeActRule", true, true);
                break;
            case "7":
                // A `legionId` of 0 counts as not being in a legion. In that case a warning is
                // shown and no request is sent.
                if (_System.gamedate.GetMainDate().legionId == 0)
                {
                    UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("activity_text_error_not_join_legion"), 2);
                }
                else
                {
                    _System.netWorld.SendQuestionScenceInfo("LegionWar.getLegionWarState", true, true);
                }
                break;
            case "9":
                _System.netWorld.SendQuestionScenceInfo("LegionBoss.getLegionBossState", true, true);
                break;
            case "10":
                UI_manager_script.GetLoadWondows("Activity/Recharge_present", 0, 0);
                // For "10" the window loads before the present marker is hidden, while the other
                // cases hide it first. Either way, clicking clears the marker.
                transform.FindChild("present").GetComponent<UISprite>().enabled = false;
                break;
            case "11":
                transform.FindChild("present").GetComponent<UISprite>().enabled = false;
                UI_manager_script.GetLoadWondows("Activity/General_present", 0, 0);
                break;
            case "13":
                transform.FindChild("present").GetComponent<UISprite>().enabled = false;
                UI_manager_script.GetLoadWondows("Activity/Upgrade_present", 0, 0);
                break;
            case "14":
                transform.FindChild("present").GetComponent<UISprite>().enabled = false;
                UI_manager_script.GetLoadWondows("Activity/Get_Present", 0, 0);
                break;
            case "12":
                transform.FindChild("present").GetComponent<UISprite>().enabled = false;
                UI_manager_script.jump_ui = "recharge_rebate";
                _System.netWorld.SendQuestionScenceInfo("Activities.getRechargeActivityInfo", true, true);
                break;
            case "16":
                UISystemManager.uiManager.jump_ui = "qxzl";
                _System.netWorld.SendQuestionScenceInfo("CampTeamWar.getCampTeamWarInfo", true, true);
                break;
            case "17":
                UISystemManager.uiManager.jump_ui = "activity";
                _System.netWorld.SendQuestionScenceInfo("Activities.getDungeonRewardActivityIntro", true, true);
                break;
            case "18":
                transform.FindChild("present").GetComponent<UISprite>().enabled = false;
                UI_manager_script.jump_ui = "recharge_mode";
                _System.netWorld.SendQuestionScenceInfo("Activities.getConsumeActivityInfo", true, true);
                break;
            case "19":
                transform.FindChild("present").GetComponent<UISprite>().enabled = false;
                UI_manager_script.GetLoadWondows("Activity/DragonPalace", 0, 0);
                break;
            case "20":
                if (_System.gamedate.GetMainDate().legionId == 0)
                {
                    UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("activity_text_error_not_join_legion"), 2);
                }
                else
                {
                    _System.netWorld.SendQuestionScenceInfo("LegionResourceWar.getLegionResourceWarState", true, true);
                }
                break;
            case "zhaomu":
                _System.netWorld.SendQuestionScenceInfo("Hero.getRecruitHeroList", true, true);
                Destroy(transform.parent.gameObject);
                break;
            case "Recharge":
                // If `firstpayed` is true, the FirstPay window is loaded; otherwise the general
                // pay event is raised.
                if (Main_Info.firstpayed)
                {
                    UI_manager_script.GetLoadWondows("Common/FirstPay", 0, 0);//载入

                }
                else
                {
                    UIClickEvent.ClickPayEvent();
                }
                break;
            case "get_present":
                SFSObject conn = new SFSObject();
                // The code is read from the sibling object "Input/Label", so this button must
                // share a parent with that input.
                string key = transform.parent.FindChild("Input").FindChild("Label").GetComponent<UILabel>().text;
                // An empty code shows a hint and breaks out before any request is built.
                if (key == string.Empty)
                {
                    //输入不能为空
                    UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("activity_text_hint_please_enter_code"), 2);
                    break;
                }
                Debug.Log(key);
                conn.PutUtfString("cdkey", key);
                // The code is sent under the key "cdkey" through `Sendqestion`, not
                // `SendQuestionScenceInfo`.
                _System.netWorld.Sendqestion("ActivityOpen.getActivityOpenCdKeyReward", conn, false);
                break;
            case "recharge_50":
                // The four recharge buttons pass fixed amounts of 50, 100, 500 and 1000 to
                // `PayManager.Pay`.
                PayManager.Pay(50);
                break;
            case "recharge_100":
                PayManager.Pay(100);
                break;
            case "recharge_500":
                PayManager.Pay(500);
                break;
            case "recharge_1000":
                PayManager.Pay(1000);
                break;
            case "Upgrade":
                _System.netWorld.SendQuestionScenceInfo("Task.getActiviteTaskList", true, true);
                Destroy(transform.parent.gameObject);
                break;
            case "jump_vip":
                UISystemManager.uiManager.jump_to_ui(jump_type.VIP, jump_from.None);
                Destroy(transform.parent.gameObject);
                break;
        }
    }

    /// <summary>
    /// Returns 1 when the text equals the localized "go now" string, 2 when it equals the "check"
    /// string, and 0 otherwise. For example, a label showing the "go now" text gives 1, and
    /// `Feast(1)` then requests the feast result.
    /// </summary>
    int case_type(string tx) {
        int type = 0;
        if (tx.Equals(MutliLanguage.GetText("activity_text_btn_string_go_now"))) {
            type = 1;
        } else if (tx.Equals(MutliLanguage.GetText("activity_text_btn_string_check"))) {
            type = 2;
        }
        return type;
    }

    /// <summary>
    /// For type 1, the request goes out with its first flag false, unlike most requests in this
    /// file. For type 2, a tip is shown through the `ShowTip` component on the UI manager's object,
    /// with `eShowTipType.one` and 30.0f. Any other type does nothing.
    /// </summary>
    void Feast(int type) {
        switch (type) {
            case 1:
                Debug.Log("12");
                _System.netWorld.SendQuestionScenceInfo("Dungeons.showFeastArmyResult", false, true);
                break;
            case 2:
                Transform UI_TF = UISystemManager.uiManager.transform;
                ShowTip showtip = UI_TF.GetComponent<ShowTip>();
                string showtipstr = MutliLanguage.GetText("activity_text_gaoshangsanjun");
                showtip.InitTip(showtipstr, UI_TF, eShowTipType.one, 30.0f);
                break;
        }
    }
}
