/*
 * Shows the signup window: enrollment times, a countdown to the war's start and one button whose
 * action depends on its state. SetDataFromSfs stores the server fields and calls UpdataData, which
 * picks the button state and restarts the countdown. When the countdown reaches zero, time_go
 * requests the war state again so the manager can switch screens. Button clicks and rank buttons
 * send requests to the server through _System.netWorld.
 */
using UnityEngine;
using System.Collections;

public class ArmywarSignupUI : MonoBehaviour
{
    //战争开始结束时间
    string m_beginTime = string.Empty;
    string m_endTime = string.Empty;
    public UILabel m_labelBeginTime;
    public UILabel m_labelEndTime;

    // 离战争开启的剩余时间
    int m_leftTime;
    public UILabel m_labelLeaveTime;

    private bool m_isSignup;
    public UnityEngine.Transform m_tranSignupBtn;

    public enum SignupBtnStatus
    {
        signingup,
        update,
        waring
    }

    class _SignupBtn
    {
        public UnityEngine.BoxCollider collider;
        public UISlicedSprite bg;
        public UILabel label;
    }
    private _SignupBtn m_SignupBtn;
    /// <summary>
    /// Chooses what OnClickSignupBtn sends. It is set only through ChangeSignBtnStatus.
    /// </summary>
    private SignupBtnStatus m_SignupBtnStatus;

    //战争状态
    int m_legionWarState;

    // Use this for initialization
    void Start()
    {
        if (m_tranSignupBtn)
        {
            m_SignupBtn = new _SignupBtn();
            m_SignupBtn.collider = m_tranSignupBtn.GetComponent<UnityEngine.BoxCollider>();
            m_SignupBtn.bg = m_tranSignupBtn.FindChild("Background").GetComponent<UISlicedSprite>();
            m_SignupBtn.label = m_tranSignupBtn.FindChild("Label").GetComponent<UILabel>();
        }
    }

    /// <summary>
    /// Shows m_leftTime as hours, minutes and seconds; for example, 3725 gives 3725/3600 = 1 hour,
    /// 125/60 = 2 minutes and 5 seconds, shown as 01:02:05. Each tick starts a new coroutine of
    /// itself after one second, so StopAllCoroutines ends the whole chain.
    /// </summary>
    public IEnumerator time_go()
    {
        int hour = m_leftTime / 3600;
        int minute = (m_leftTime - hour * 3600) / 60;
        int second = m_leftTime - hour * 3600 - minute * 60;
        m_labelLeaveTime.text = string.Format("{0:D2}:{1:D2}:{2:D2}", hour, minute, second);

        if (m_leftTime <= 0) //防止负数。
        {
            // At zero the countdown stops and asks for the war state, whose handler rebuilds the
            // screen.
            _System.netWorld.SendQuestionScenceInfo("LegionWar.getLegionWarState", false, true);
            yield break;
        }
        m_leftTime--;
        yield return new WaitForSeconds(1);

        StartCoroutine(time_go());
    }

    public void SetDataFromSfs(Sfs2X.Entities.Data.ISFSObject result)
    {
        Sfs2X.Entities.Data.ISFSObject time = result.GetSFSObject("enrollTime");
        m_beginTime = time.GetUtfString("startTime");
        // Keeps only hours and minutes, so "20:00:00" becomes "20:00". A time with no colon throws
        // on index 1.
        string[] sBegin = m_beginTime.Split(':');
        m_beginTime = sBegin[0] + ":" + sBegin[1];
        m_endTime = time.GetUtfString("endTime");
        string[] sEnd = m_endTime.Split(':');
        m_endTime = sEnd[0] + ":" + sEnd[1];
        m_leftTime = result.GetInt("openLeaveTime");
        m_legionWarState = result.GetInt("legionWarState");
        m_isSignup = result.GetBool("isInEnroll");
        this.UpdataData();
    }

    /// <summary>
    /// The button state depends on both fields: not enrolled with time left gives signup, not
    /// enrolled with no time left gives the started warning, and enrolled always gives refresh.
    /// </summary>
    public void UpdataData()
    {
        m_labelBeginTime.text = m_beginTime;
        m_labelEndTime.text = m_endTime;
        if (!m_isSignup && m_leftTime <= 0)
        {
            this.ChangeSignBtnStatus(SignupBtnStatus.waring);
        }
        else if (!m_isSignup)
        {
            this.ChangeSignBtnStatus(SignupBtnStatus.signingup);
        }
        else
        {
            this.ChangeSignBtnStatus(SignupBtnStatus.update);
        }
        // Stops the previous countdown so repeated data pushes never run two chains that decrement
        // twice a second.
        StopAllCoroutines();
        if (m_leftTime > 0) //防止负数。
        {
            StartCoroutine(time_go());
        }
        else
        {
            m_labelLeaveTime.text = string.Format("{0:D2}:{1:D2}:{2:D2}", 0, 0, 0);
        }
    }

    private void ChangeSignBtnStatus(SignupBtnStatus status)
    {
        // Builds the button parts here if this is called before Start has cached them.
        if (null == m_SignupBtn)
        {
            m_SignupBtn = new _SignupBtn();
            m_SignupBtn.collider = m_tranSignupBtn.GetComponent<UnityEngine.BoxCollider>();
            m_SignupBtn.bg = m_tranSignupBtn.FindChild("Background").GetComponent<UISlicedSprite>();
            m_SignupBtn.label = m_tranSignupBtn.FindChild("Label").GetComponent<UILabel>();
        }
        m_SignupBtnStatus = status;
        switch (status)
        {
            case SignupBtnStatus.signingup:
                m_SignupBtn.collider.enabled = true;
                m_SignupBtn.bg.spriteName = "btn_yellow";
                m_SignupBtn.label.text = MutliLanguage.GetText("legion_war_sign_up_text_btn_baoming");              
                break;
            case SignupBtnStatus.update:
                m_SignupBtn.collider.enabled = true;
                m_SignupBtn.bg.spriteName = "btn_yellow";
                m_SignupBtn.label.text = MutliLanguage.GetText("legion_war_sign_up_text_btn_refresh");
                break;
            case SignupBtnStatus.waring:
                // The collider stays enabled in this state too, so a click still reaches
                // OnClickSignupBtn and shows the warning.
                m_SignupBtn.collider.enabled = true;
                m_SignupBtn.bg.spriteName = "btn_gray";
                m_SignupBtn.label.text = MutliLanguage.GetText("legion_war_sign_up_text_btn_started");
                break;
        }
    }

    public void OnClickSignupBtn()
    {
        switch (m_SignupBtnStatus)
        {
            case SignupBtnStatus.signingup: 
                _System.netWorld.SendQuestionScenceInfo("LegionWar.applyLegionWarEnroll", false, true); 
                break;
            case SignupBtnStatus.update: 
                _System.netWorld.SendQuestionScenceInfo("LegionWar.updateLegionWarUserRoleData", false, true); 
                break;
            case SignupBtnStatus.waring:
                //警告报名时间时间已经过期 点击无效
                UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("legion_text_sign_up_but_start"),1);
                break;
        }
    }

    /// <summary>
    /// Switches the button to refresh without waiting for a new data push.
    /// </summary>
    public void OnSignupSuccess()
    {
        this.ChangeSignBtnStatus(SignupBtnStatus.update);
    }
    /// <summary>
    /// Only sends the legion ranking request; the list is redrawn when the response reaches the
    /// manager.
    /// </summary>
    public void GetArmyRankList()
    {
        _System.netWorld.SendQuestionScenceInfo("LegionWar.getLegionWarLegionRanking", false, true);
    }
    public void GetPersonalRankList()
    {
        _System.netWorld.SendQuestionScenceInfo("LegionWar.getLegionWarPersonalRanking", false, true);
    }
}
