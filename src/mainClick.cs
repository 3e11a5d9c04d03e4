/*
 * Central click handler for the main screen's buttons and popups, keyed on the clicked object's
 * name. Most cases send a named request through _System.netWorld.SendQuestionScenceInfo. Others
 * open windows through UISystemManager.uiManager, call SDKSender, or open URLs stored on mainInfo.
 * Many cases also set UIManager.isClickScreen, which other scripts read to decide whether clicks
 * on the screen are allowed. The coroutines slide the tool bars and animate the share button
 * before removing it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class mainClick : MonoBehaviour
{
    bool tool_bar_type;
    public void OnClick()
    {
        switch (transform.name)
        {
            //弹出界面控制
            case "close":
                // Re-allows screen clicks, then destroys the popup that owns this button.
                UIManager.isClickScreen = true;
                Destroy(transform.parent.gameObject as GameObject);
                break;
            case "back":
                StartCoroutine(tool_bar_move(0.1f));
                break;
            case "back_up":
                StartCoroutine(toolup_bar_move(0.1f));
                break;
            case "1":       //酒宴结果
            case "4":
            case "6":
                UIManager.isClickScreen = false;
                _System.netWorld.SendQuestionScenceInfo("Dungeons.showFeastArmyResult", false, true);
                break;
            case "2":       //世界Boss
            case "8":
                // Any open WorldBossInfoUI window is removed first, so it does not stay on top of
                // the new screen.
                close_boss_ui();
                _System.netWorld.SendQuestionScenceInfo("WorldBoss.getWorldBossActivityIntro", true, true);
                break;
            case "3":       //赚钱
                close_boss_ui();
                StartCoroutine(UISystemManager.uiManager.JumpToUI("YZ", "SmartEarn"));
                break;
            case "5":       //冲榜活动
                _System.netWorld.SendQuestionScenceInfo("Challenge.challengeActRule", true, true);
                break;
            case "7":       //军团战
                _System.netWorld.SendQuestionScenceInfo("LegionWar.getLegionWarState", true, true);
                break;
            case "9":       //军团Boss
                close_boss_ui();
                _System.netWorld.SendQuestionScenceInfo("LegionBoss.getLegionBossState", true, true);
                break;
            case "16":       //阵营战
                close_boss_ui();
                _System.netWorld.SendQuestionScenceInfo("CampTeamWar.getCampTeamWarInfo", true, true);
                break;
            case "17"://打副本送钱
                _System.netWorld.SendQuestionScenceInfo("Activities.getDungeonRewardActivityIntro", true, true);
                break;
            case "20":
                // Players whose legionId is 0 get a two-second warning instead of a server
                // request.
                if (_System.gamedate.GetMainDate().legionId == 0)
                {
                    UISystemManager.uiManager.Load_Tx_Warming("未加入軍團", 2);
                }
                else
                {
                    _System.netWorld.SendQuestionScenceInfo("LegionResourceWar.getLegionResourceWarState", true, true);
                }
                break;
            case "btn_feastArmy_get":
                // This ensures screen clicks are allowed again before the popup closes.
                if (!UIManager.isClickScreen)
                {
                    UIManager.isClickScreen = true;
                }
                _System.netWorld.SendQuestionScenceInfo("Dungeons.getFeastArmyResult", false, true);
                Transform main_move = UISystemManager.uiManager.transform.FindChild("Main_UI");
                // Main data is refreshed only while the Main_UI child exists.
                if (main_move != null)
                {
                    _System.netWorld.SendQuestionScenceInfo("User.mainData", false, true);
                }
                Destroy(transform.parent.gameObject as GameObject);
                break;
            case "firstpay":
                UISystemManager.uiManager.GetLoadWondows("Common/FirstPay",0,0);    //首冲界面
                break;
            case "seven_present":
                _System.netWorld.SendQuestionScenceInfo("User.getFirstSevenDayInfo", false, true);
                break;
            case "Particle System":
                UISystemManager.uiManager.Load_Tx_Warming("1hit", 1);
                break;
            case "head":
                UISystemManager.uiManager.jump_to_ui(jump_type.GD_WJ);
                close_boss_ui();
                break;
            case "money":
                UISystemManager.uiManager.mainInfo.Set_man_instruct(true);
                break;
            case "main_instruct":
                UISystemManager.uiManager.mainInfo.Set_man_instruct(false);
                break;
            case "onekey_get":
                _System.netWorld.SendQuestionScenceInfo("LuckyTree.oneKeyPickUp", false, true);
                break;
            case "notice":      //公告
                UISystemManager.uiManager.GetLoadWondows("Notice", 0, 0);
                break;
            case "btn_viplogin_get":
                btn_viplogin_get();
                break;
            case "vip_money":
                _System.netWorld.SendQuestionScenceInfo("User.getVipLoginTreasureReward", false, true);
                break;
            case "Vip":     //VIP商店
                UISystemManager.uiManager.jump_to_ui(jump_type.VIP);
                break;
            case "star_present":
                UISystemManager.uiManager.GetLoadWondows("Common/Star_Present", 0, 0);
                UIManager.isClickScreen = false;
                break;
            case "Open_Star":
                SDKSender.SDKAppraise();
                // After the appraise SDK call, the button renames itself, so the next click falls
                // into the star_present_Get case and claims the reward.
                transform.name = "star_present_Get";
                transform.GetComponentInChildren<UILabel>().text = MutliLanguage.GetText("star_getbtn");
                break;
            case "star_present_Get":
                _System.netWorld.SendQuestionScenceInfo("User.getAppraiseRew", false, true);
                UIManager.isClickScreen = true;
                // The main screen's star button is hidden once the reward is requested.
                UISystemManager.uiManager.mainInfo.Star_Present.gameObject.SetActiveRecursively(false);
                Destroy(transform.parent.gameObject as GameObject);
                break;
            case "addfbfriend":
                // Creates the invite popup, reusing an existing instance if one is there. The
                // invite button and its label are enabled only for FaceBook logins.
                Transform b = UIManager.CreateAssestUnique("UI/Common/Invite_Friend", string.Empty, UISystemManager.uiManager.transform, GameLayer.UI);
                if (FanTiCreateAndLogin.FanTilogintype == FanTiLoginType.FaceBook)
                {
                    UISystemManager.uiManager.set_enable(b.FindChild("InviteFriend"));
                    UISystemManager.uiManager.set_enable(b.FindChild("InviteFriend_Label"));
                }
                UIManager.isClickScreen = false;
                break;
            case "InviteFriend":
                SDKSender.SDKInviteFriend(UISystemManager.uiManager.mainInfo.fbInviteFriendMessage);
                break;
            case "GoFans":
                Application.OpenURL(UISystemManager.uiManager.mainInfo.fbFansLink);
                break;
            //连接来自fb官方
            case "GoGov":
                Application.OpenURL(UISystemManager.uiManager.mainInfo.fbOriginalLink);
                break;

            case "Share":
                SDKSender.SDKShare(GameDate.sdkshareMessage, GameDate.sdkshareUrl);
                // The collider is disabled right away so the share cannot fire twice during the
                // exit animation.
                transform.GetComponent<BoxCollider>().enabled = false;
                DesSef();
                break;
            case "Drug":
                    Debug.Log("open Drug!!!");
                    DrugBuffUI.OpenUI(UISystemManager.uiManager.mainInfo.drugMsgs,UISystemManager.uiManager.mainInfo.drugTimes);
                break;
        }
    }
    void DesSef()
    {
        StartCoroutine(SharebtnGo());
    }
    IEnumerator SharebtnGo()
    {
        // Plays the button's TweenPosition as ping-pong for one duration, then stops it and
        // destroys the parent popup.
        TweenPosition twposion = transform.GetComponent<TweenPosition>();
        twposion.style = UITweener.Style.PingPong;
        twposion.enabled = true;
        yield return new WaitForSeconds(twposion.duration);
        twposion.enabled = false;
        Destroy(transform.parent.gameObject);
    }
    void btn_viplogin_get()
    {
        _System.netWorld.SendQuestionScenceInfo("User.getVipLoginTreasureReward", false, true);

    }
    void close_boss_ui()
    {
        // Finds the child twice: once to test that it exists and once to destroy it. This does
        // nothing when the window is absent.
        if (UISystemManager.uiManager.transform.FindChild("WorldBossInfoUI"))
            Destroy(UISystemManager.uiManager.transform.FindChild("WorldBossInfoUI").gameObject);
    }
    public void Set_man_instruct(bool type)
    {
        UIPanel UI_Main = transform.GetComponent<UIPanel>();
        // true shows the sibling main_instruct panel and blocks screen clicks. false hides this
        // object and re-allows them.
        if (type == true)
        {
            UISystemManager.uiManager.set_enable(transform.parent.FindChild("main_instruct"));
            UIManager.isClickScreen = false;
        }
        else
        {
            UISystemManager.uiManager.set_enable(transform, false);
            UIManager.isClickScreen = true;
        }

    }
    public static void getInviteRew()
    {
        _System.netWorld.SendQuestionScenceInfo("User.getInviteRew", false, true);
    }
    IEnumerator tool_bar_move(float wait)
    {
        TweenPosition tween_h = transform.parent.FindChild("tool_h").GetComponent<TweenPosition>();
        TweenPosition tween_s = transform.parent.FindChild("tool_s").GetComponent<TweenPosition>();
        // Only acts while the horizontal tween is idle, so repeated clicks during a slide are
        // ignored.
        if (tween_h.enabled == false)
        {
            Vector3 pos = this.transform.localScale;
            // Mirroring the x scale flips the arrow. Main_Info.tool_bar_type records whether the
            // new x scale is positive.
            this.transform.localScale = new Vector3(-pos.x, pos.y, pos.z);
            if (-pos.x > 0)
            {
                Main_Info.tool_bar_type = true;
            }
            else
            {
                Main_Info.tool_bar_type = false;
            }
            tween_h.enabled = true;
            tween_s.enabled = true;
            tween_h.style = UITweener.Style.PingPong;
            tween_s.style = UITweener.Style.PingPong;
            // Both tweens play as ping-pong for `wait` seconds, then their style is switched to
            // Once.
            yield return new WaitForSeconds(wait);
            tween_h.style = UITweener.Style.Once;
            tween_s.style = UITweener.Style.Once;
        }
    }
    IEnumerator toolup_bar_move(float wait)
    {
        // Same as tool_bar_move, but for the single "tool" bar, and without recording a state in
        // Main_Info.
        TweenPosition tween_h = transform.parent.FindChild("tool").GetComponent<TweenPosition>();
        if (tween_h.enabled == false)
        {

            Vector3 pos = this.transform.localScale;
            this.transform.localScale = new Vector3(-pos.x, pos.y, pos.z);
            tween_h.enabled = true;
            tween_h.style = UITweener.Style.PingPong;
            yield return new WaitForSeconds(wait);
            tween_h.style = UITweener.Style.Once;
        }
    }
}
