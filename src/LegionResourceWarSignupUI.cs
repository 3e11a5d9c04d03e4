/*
 * Runs the signup screen. SetDataFromSfs parses enrollment times, the countdown and enrollment
 * state from a server reply, then UpdataData refreshes the labels, picks one of three button modes
 * and restarts a once-a-second countdown coroutine. OnClickSignupBtn sends the request that
 * matches the current mode. When the countdown reaches zero, the screen asks the server for the
 * war state again.
 */
using UnityEngine;
using System.Collections;
using Sfs2X.Entities.Data;

public class LegionResourceWarSignupUI : MonoBehaviour
{
    public UILabel              m_labelBeginTime;                                   // 报名时间UI
    public UILabel              m_labelEndTime;                                     // 战斗时间
    public UILabel              m_labelLeaveTime;                                   // 离战斗开始还有多久
    public Transform            m_tranSignupBtn;                                    // 报名按钮
    /// <summary>
    /// Seconds until the battle opens; the countdown lowers it by one each second.
    /// </summary>
    private int                 m_leftTime;                                         // 还剩多久

    private bool                m_isSignup     = false;                            // 本人是否报了名

    public enum SignupBtnStatus                                                 
    {
        signingup,
        update,
        waring,
    };
    /// <summary>
    /// OnClickSignupBtn reads this, so a click always matches what the button currently shows.
    /// </summary>
    private SignupBtnStatus     m_SignupBtnStatus;                                  // 点击按钮的状态
    private _SignupBtn          m_SignupBtn;                                        // 按钮组件

    private string              m_beginTime                     = string.Empty; // 报名时间
    private string              m_endTime                       = string.Empty; // 战斗时间
    private int                 m_legionWarState;                               // 判断当前状态


    // Use this for initialization
    void Start()
    {
        // Skipped when no button is assigned; ChangeSignBtnStatus builds the same wrapper lazily
        // if it is still missing.
        if (m_tranSignupBtn)                                                        // 处理报名按钮的逻辑
        {

            m_SignupBtn             = new _SignupBtn();
            m_SignupBtn.collider    = m_tranSignupBtn.GetComponent<BoxCollider>();
            m_SignupBtn.bg          = m_tranSignupBtn.FindChild("Background").GetComponent<UISlicedSprite>();
            m_SignupBtn.label       = m_tranSignupBtn.FindChild("Label").GetComponent<UILabel>();
        }
    }


    /// <summary>
    /// Shows m_leftTime as HH:MM:SS, e.g. 3725 gives 1 h, 2 min and 5 s, shown as "01:02:05". Each
    /// pass lowers the count by one, waits a second and starts a new copy of itself; at zero or
    /// below it shows the time, requests the war state and stops.
    /// </summary>
    public IEnumerator time_go()
    {
        int hour    = m_leftTime / 3600;
        int minute  = (m_leftTime - hour * 3600) / 60;
        int second  = m_leftTime - hour * 3600 - minute * 60;
        m_labelLeaveTime.text   = string.Format("{0:D2}:{1:D2}:{2:D2}", hour, minute, second);

        if (m_leftTime <= 0)
        { 
            _System.netWorld.SendQuestionScenceInfo("LegionWar.getLegionWarState");
            yield break;
        }
        m_leftTime -= 1;
        yield return new WaitForSeconds(1);
        StartCoroutine(time_go());
    }

    public void SetDataFromSfs(ISFSObject result)
    {

        ISFSObject enrollTime   = result.GetSFSObject("enrollTime");
        m_beginTime             = enrollTime.GetUtfString("startTime");
        // Keeps only the first two colon-separated parts, e.g. "20:30:00" becomes "20:30", so the
        // string needs at least one colon.
        string[] beginTime      = m_beginTime.Split(':');
        m_beginTime             = beginTime[0] + ":" + beginTime[1];

        m_endTime               = enrollTime.GetUtfString("endTime");
        string[] endTime        = m_endTime.Split(':');
        m_endTime               = endTime[0] + ":" + endTime[1];


        m_leftTime              = result.GetInt("openLeaveTime");
        m_legionWarState        = result.GetInt("legionWarState");

        // isInEnroll picks the button: sign up when not enrolled (the started warning once the
        // battle has opened), refresh when enrolled.
        m_isSignup              = result.GetBool("isInEnroll");

        UpdataData();
    }

    public void UpdataData()
    {
        m_labelBeginTime.text   = m_beginTime;
        m_labelEndTime.text     = m_endTime;
        
        // The started warning is checked first, so an unenrolled player at zero seconds sees the
        // gray button instead of the signup one.
        if (!m_isSignup && m_leftTime <= 0)
        {
            ChangeSignBtnStatus(SignupBtnStatus.waring);
        }
        else if (!m_isSignup)
        {
            ChangeSignBtnStatus(SignupBtnStatus.signingup);
        }
        else
        {
            ChangeSignBtnStatus(SignupBtnStatus.update);
        }
        
        // Stopping first means only one countdown chain runs when new data arrives.
        StopAllCoroutines();
        if (m_leftTime > 0)
        {
            StartCoroutine(time_go());
        }
        else
        {
            m_labelLeaveTime.text   = string.Format("{0:D2}:{1:D2}:{2:D2}", 0, 0, 0);
        }
    }

    private void ChangeSignBtnStatus(SignupBtnStatus status)
    {
        if (m_SignupBtn == null)
        {
            m_SignupBtn             = new _SignupBtn();                
            m_SignupBtn.collider    = m_tranSignupBtn.GetComponent<BoxCollider>();
            m_SignupBtn.bg          = m_tranSignupBtn.FindChild("Background").GetComponent<UISlicedSprite>();
            m_SignupBtn.label       = m_tranSignupBtn.FindChild("Label").GetComponent<UILabel>();
        }
        m_SignupBtnStatus           = status;
        switch (status)
        {
            case SignupBtnStatus.signingup:
                m_SignupBtn.collider.enabled    = true;
                m_SignupBtn.bg.spriteName       = "btn_yellow";
                m_SignupBtn.label.text          = MutliLanguage.GetText("legion_resource_war_sign_up_text_btn_baoming");
                break;
            case SignupBtnStatus.update:
                m_SignupBtn.collider.enabled    = true;
                m_SignupBtn.bg.spriteName        = "btn_yellow";
                m_SignupBtn.label.text          = MutliLanguage.GetText("legion_resource_war_sign_up_text_btn_refresh");
                break;
            case SignupBtnStatus.waring:
                // The button stays clickable while gray so that a click can show the warning text.
                m_SignupBtn.collider.enabled    = true;          
                m_SignupBtn.bg.spriteName        = "btn_gray";
                m_SignupBtn.label.text          = MutliLanguage.GetText("legion_resource_war_sign_up_text_btn_started");
                break;
            default:
                break;
        }
    }

    public void OnClickSignupBtn()
    {
        switch (m_SignupBtnStatus)
        {
            case SignupBtnStatus.signingup:
                _System.netWorld.SendQuestionScenceInfo("LegionResourceWar.applyLegionResourceWarEnroll");
                break;
            case SignupBtnStatus.update:
                _System.netWorld.SendQuestionScenceInfo("LegionResourceWar.updateLegionResourceWarUserRoleData");
                break;
            case SignupBtnStatus.waring:
                UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("legion_text_legion_resource_war_sign_up_but_start"),1);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Switches to refresh mode after enrollment without touching the countdown or m_isSignup.
    /// </summary>
    public void OnSignupSuccess()
    {
        ChangeSignBtnStatus(SignupBtnStatus.update);
    }

    //军团战， 主动获取军团排名信息

    public void GetArmyRankList()
    {
        _System.netWorld.SendQuestionScenceInfo("LegionResourceWar.getLegionResourceWarLegionRanking");
    }

    // 军团战， 主动获取个人排名信息
    public void GetPersonalRankList()
    {
        _System.netWorld.SendQuestionScenceInfo("LegionResourceWar.getLegionResourceWarPersonalRanking");
    }

    // 封装组件， 避免按钮各种组件都要查找
    private class _SignupBtn
    {
        public BoxCollider      collider;                   // 点击
        public UISlicedSprite   bg;                         // 背景
        public UILabel          label;                      // 名字
    }
}
